/*
 * Serializable record pairing a currency name with an integer amount.
 */
namespace SIS
{
    [System.Serializable]
    public class IAPCurrency
    {
        public int amount;
        public string name = string.Empty;
    }
}
