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
    }

    /// <summary>
    /// Attributes repeated per index; the count attribute says how many instances exist.
    /// </summary>
    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute NumberOfRepeatedAttributesIndicatorAttribute { get; }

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
            return new RepeatedAttributesCollection(numberOfRepeatedAttributesIndicatorAttribute, createInstanceMethod);
        }

        private sealed class RepeatedAttributesCollection : IRepeatedAttributesCollection
        {
            private readonly CreateInstanceDelegate _createInstance;
            private readonly List<IRepeatedAttributeGroup> _instances = new List<IRepeatedAttributeGroup>();

            public RepeatedAttributesCollection(IDriverAttribute numberOfRepeatedAttributesIndicatorAttribute, CreateInstanceDelegate createInstance)
            {
                NumberOfRepeatedAttributesIndicatorAttribute = numberOfRepeatedAttributesIndicatorAttribute;
                _createInstance = createInstance;
            }

            public IDriverAttribute NumberOfRepeatedAttributesIndicatorAttribute { get; }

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
            return new RepeatedAttributeGroup(attributes);
        }

        private sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
        {
            public RepeatedAttributeGroup(IEnumerable<IDriverAttribute> attributes)
            {
                Attributes = attributes;
            }

            public IEnumerable<IDriverAttribute> Attributes { get; }
        }
    }
}
