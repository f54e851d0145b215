using UnityEngine;


public interface ITransformationSettings
{
    /// <summary>
    /// Vráti či je možné pridať do transforamcie ďalšiu aktivitu.
    /// </summary>
    bool addTransformation(int actualNumberOfActivities);
    /// <summary>
    /// Records that one more transformation has been applied.
    /// </summary>
    void countTransformation();

}
