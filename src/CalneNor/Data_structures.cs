/*
 * Serializable string key and value pairs, and a list wrapper holding them, for saved data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using KHD;

namespace CalneNor
{
    [Serializable]
    public class SavedDataParserPair
    {
        public string k;
        public string v;
    }

    [Serializable]
    public class SavedDataParserPairs
    {
        public List<SavedDataParserPair> pairs;
    }
}
