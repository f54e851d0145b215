using UnityEngine;

/// <summary>
/// One rewrite rule for the activity graph, picked by chance weight.
/// </summary>
public interface IRule
{
    /// <summary>
    /// Vráti graf
    /// </summary>
    IGraph getGraph();

    /// <summary>
    /// Vráti, že aká je šanca, že pravidlo sa použije
    /// </summary>
    int getChance();

    /// <summary>
    /// Skontroluje, že je možné použiť pravidlo, kedže je tam však mätúce označenie kedy sa môže použiť
    /// </summary>
    bool canBeUsed(int numberOfDirectedIn, int numberOfDirectedOut);
}
