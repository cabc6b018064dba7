// Stand-in for the host application's framework: repeated attribute collections (see README).

using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// One instance of a repeated collection (e.g. the results of one offset).
    /// </summary>
    public interface IRepeatedAttributeGroup
    {
        IEnumerable<IDriverAttribute> Attributes { get; }

        IEnumerable<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }
    }

    /// <summary>
    /// Attributes repeated per index; the count attribute says how many instances exist.
    /// </summary>
    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute NumberOfRepeatedAttributesIndicatorAttribute { get; }

        IDriverAttribute OffsetIndexAttribute { get; }

        /// <summary>
        /// One instance per index from 0 to count - 1, each made once through the create
        /// delegate.
        /// </summary>
        IList<IRepeatedAttributeGroup> Instances { get; }
    }

    public static class RepeatedAttributesCollectionFactory
    {
        public delegate IRepeatedAttributeGroup CreateInstanceDelegate(IRepeatedAttributesCollection parent, int index);

        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IDriverAttribute numberOfRepeatedAttributesIndicatorAttribute, IDriverAttribute offsetIndexAttribute, CreateInstanceDelegate createInstanceMethod)
        {
            return new RepeatedAttributesCollection(numberOfRepeatedAttributesIndicatorAttribute, offsetIndexAttribute, createInstanceMethod);
        }

        private sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
        {
            private readonly CreateInstanceDelegate _createInstance;
            private readonly List<IRepeatedAttributeGroup> _instances = new List<IRepeatedAttributeGroup>();

            public RepeatedAttributesCollection(IDriverAttribute numberOfRepeatedAttributesIndicatorAttribute, IDriverAttribute offsetIndexAttribute, CreateInstanceDelegate createInstance)
            {
                NumberOfRepeatedAttributesIndicatorAttribute = numberOfRepeatedAttributesIndicatorAttribute;
                OffsetIndexAttribute = offsetIndexAttribute;
                _createInstance = createInstance;
            }

            public IDriverAttribute NumberOfRepeatedAttributesIndicatorAttribute { get; }

            public IDriverAttribute OffsetIndexAttribute { get; }

            public IList<IRepeatedAttributeGroup> Instances
            {
                get
                {
                    int count = (int)((IIntegerAttribute)NumberOfRepeatedAttributesIndicatorAttribute).CurrentValue;
                    while (_instances.Count < count)
                    {
                        _instances.Add(_createInstance(this, _instances.Count));
                    }

                    return _instances.Take(count).ToList();
                }
            }
        }
    }

    public static class RepeatedAttributeGroupFactory
    {
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(IEnumerable<IDriverAttribute> attributes, IEnumerable<IRepeatedAttributesCollection> repeatedAttributesCollections)
        {
            return new RepeatedAttributeGroup(attributes, repeatedAttributesCollections);
        }

        private sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
        {
            public RepeatedAttributeGroup(IEnumerable<IDriverAttribute> attributes, IEnumerable<IRepeatedAttributesCollection> repeatedAttributesCollections)
            {
                Attributes = attributes;
                RepeatedAttributesCollections = repeatedAttributesCollections;
            }

            public IEnumerable<IDriverAttribute> Attributes { get; }

            public IEnumerable<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }
        }
    }
}
