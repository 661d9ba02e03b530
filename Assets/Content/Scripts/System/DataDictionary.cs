/*
 * Holds private lists of data types, country and continent LocationInfo entries, and Continents
 * values.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    public class DataDictionary
    {
        List<DataType> dataType;
        List<LocatInfo> countrysList;
        List<LocatInfo> continentsList;
        List<Continents> continents;
    }
}
