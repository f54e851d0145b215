// Five files import this namespace (using modernhall;), but every type they use is in the global
// namespace; this declaration only makes the namespace exist so those usings compile.
namespace modernhall {
}
