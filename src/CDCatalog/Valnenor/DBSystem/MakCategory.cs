using System;

namespace Valnenor.DBSystem
{
    /// <summary>
    /// A category of the catalogue; its children are discs and further categories.
    /// </summary>
    [Serializable]
    public class MakCategory : MakBaseObject
    {
    }
}
