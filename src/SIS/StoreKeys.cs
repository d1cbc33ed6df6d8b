/*
 * Serializable holder for a single Google key string.
 */
using System;

namespace SIS
{
    [Serializable]
    public class StoreKeys
    {
        public string googleKey;
    }
}
