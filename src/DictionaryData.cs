using System;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// This class is used by the web to deserialize dictionaries
    /// </summary>
    [Serializable]
    public class DictionaryData
    {
        public DictionaryItem[] items;
    }

}
