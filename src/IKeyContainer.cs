/// <summary>
/// A key placed in a room; its ID is the one the locked door asks for.
/// </summary>
public interface IKeyContainer : IRoomObject
{
    int getKeyID();
}
