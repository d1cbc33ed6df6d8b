/*
 * Serializable data holding an entry, an integer target, label text and a next id.
 */
namespace SIS
{
    [System.Serializable]
    public class IAPRequirement
    {
        public string entry;
        public int target;
        public string labelText;
        public string nextId;
    }
}
