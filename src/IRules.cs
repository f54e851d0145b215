using UnityEngine;

public interface IRules
{
    /// <summary>
    /// Vráti pravidlo podľa toho, koľko vstupujúcich sad a vystupujúcich sad je k dispozícii
    /// </summary>
    IGraph getTransformationRule(ILevelPRNG rnd, int activitiesdirectedIn, int activitiesdirectedOut);

    /// <summary>
    /// Rules added here become candidates for getTransformationRule.
    /// </summary>
    void addRule(IRule rule);
}
