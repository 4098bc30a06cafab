using System;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Utils.Associate
{
    /// <summary>
    /// Builds the conditions that tie a group to the documents it is shown beside.
    /// </summary>
    public static class Associate
    {
        public static IAssociatedCondition WithDoc<TDoc>() => WithDocs(typeof(TDoc));

        public static IAssociatedCondition WithDocs<TDoc1, TDoc2>() => WithDocs(typeof(TDoc1), typeof(TDoc2));

        public static IAssociatedCondition WithDocs<TDoc1, TDoc2, TDoc3>() =>
            WithDocs(typeof(TDoc1), typeof(TDoc2), typeof(TDoc3));

        /// <summary>
        /// True while the document is of one of the types (or derived from one).
        /// </summary>
        public static IAssociatedCondition WithDocs(params Type[] docTypes) => new DocTypeCondition(docTypes);

        private class DocTypeCondition : IAssociatedCondition
        {
            private readonly Type[] _docTypes;

            public DocTypeCondition(Type[] docTypes)
            {
                _docTypes = docTypes;
            }

            public bool Evaluate(IItemModelContainer item, object parentViewModel) =>
                _docTypes.Any(type => type.IsInstanceOfType(parentViewModel));
        }
    }
}
