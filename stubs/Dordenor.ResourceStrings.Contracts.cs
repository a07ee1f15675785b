// Stand-in for the maker's shared library Dordenor.ResourceStrings.Contracts, which no registry
// serves: only the type that this project uses.
namespace Dordenor.ResourceStrings.Contracts
{
    using System.Collections.Generic;

    /// <summary>
    /// One text's translations, by language (language to text).
    /// </summary>
    public class TranslationDictionary : Dictionary<string, string>
    {
    }
}
