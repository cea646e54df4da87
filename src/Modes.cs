using UnityEngine;

public class Modes
{
    private static SingleMode[] dbMods;

    /// <summary>
    /// Enumaration of all the available modes
    /// </summary>
    public enum ModeTypes
    {
        /// <summary>
        /// The implicit values 0, 1, 2 follow declaration order, so inserting an entry renumbers
        /// later ones.
        /// </summary>
        NORMAL,
        WEATHER,
        EXAM
    }
}
