/*
 * Holds a money amount as an EVal plus string-keyed tables of SInt values, SInt lists and DateTime
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DataType
{
    [System.Serializable]
    public class UserInfo
    {
        public EVal money;
        public Dictionary<string, SInt> _dict;
        public Dictionary<string, List<SInt>> _list;
        public Dictionary<string, System.DateTime> _time;
    }
}
