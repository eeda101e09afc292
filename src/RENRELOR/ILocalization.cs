/*
 * Localisation service: the languages on offer and a key-to-text lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public interface ILocalization : IStatic
    {
        List<SystemLanguage> AvailableLanguages { get; }
        string Localize(string key);
    }
}
