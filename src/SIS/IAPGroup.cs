/*
 * Serializable group that pairs an id and name with its item list.
 */
using System.Collections.Generic;

namespace SIS
{
    [System.Serializable]
    public class IAPGroup
    {
        public string id;
        public string name;
        public List<IAPObject> items = new List<IAPObject>();
    }
}
