using System;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// This class is used by the web to deserialize dictionaries
    /// </summary>
    [Serializable]
    public class DictionaryItem
    {
        public string key;
        public string value;
    }
}
