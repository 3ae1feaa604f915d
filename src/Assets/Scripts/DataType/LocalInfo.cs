using UnityEngine;

namespace DataType
{
    [System.Serializable]
    public class LocalInfo
    {
        public string key;
        public string val;

        public LocalInfo(string key, string val)
        {
            this.key = key;
            this.val = val;
        }
    }
}
