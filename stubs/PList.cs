// Stand-in for the property-list types of the library Xamarin.MacDev, which no package registry
// here serves: only the members this library calls. The XML is written by plist-cil.
using System.Collections;
using System.Collections.Generic;
using Claunia.PropertyList;

namespace Xamarin.MacDev
{
    public abstract class PObject
    {
    }

    public class PBoolean : PObject
    {
        public PBoolean(bool value)
        {
            Value = value;
        }

        public bool Value { get; }

        public static implicit operator bool(PBoolean value) => value.Value;
    }

    public class PReal : PObject
    {
        public PReal(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class PData : PObject
    {
        public PData(byte[] value)
        {
            Value = value;
        }

        public byte[] Value { get; }
    }

    /// <summary>
    /// A dictionary that enumerates its entries in the order they were added.
    /// </summary>
    public class PDictionary : PObject, IEnumerable<KeyValuePair<string, PObject>>
    {
        private readonly OrderedDictionary<string, PObject> entries = new OrderedDictionary<string, PObject>();

        public PObject this[string key]
        {
            // A missing key throws KeyNotFoundException here, from OrderedDictionary, unlike
            // Xamarin.MacDev, whose indexer gives null.
            get => entries[key];
            set => entries[key] = value;
        }

        public int Count => entries.Count;

        public void Add(string key, PObject value) => entries.Add(key, value);

        public bool ContainsKey(string key) => entries.ContainsKey(key);

        public bool TryGetValue<T>(string key, out T value) where T : PObject
        {
            value = entries.TryGetValue(key, out var found) ? found as T : null;
            return value != null;
        }

        public string ToXml() => ToNSObject(this).ToXmlPropertyList();

        private static NSObject ToNSObject(PObject value)
        {
            switch (value)
            {
                case PDictionary dict:
                    var result = new NSDictionary();
                    foreach (var entry in dict)
                        result.Add(entry.Key, ToNSObject(entry.Value));
                    return result;
                case PBoolean boolean:
                    return new NSNumber(boolean.Value);
                case PReal real:
                    return new NSNumber(real.Value);
                default:
                    return new NSData(((PData)value).Value);
            }
        }

        public IEnumerator<KeyValuePair<string, PObject>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
