// Stand-in for SimpleJSON, not served here: a small working replacement. JSONObject and JSONArray
// write real JSON text; WriteVector3 and ReadVector3 store a vector under three number keys.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get => null;
            set { }
        }

        public virtual float AsFloat => 0;

        public virtual void Add(JSONNode node)
        {
        }

        public JSONNode WriteVector3(Vector3 vector, string xName = "x", string yName = "y", string zName = "z")
        {
            this[xName] = new JSONNumber(vector.x);
            this[yName] = new JSONNumber(vector.y);
            this[zName] = new JSONNumber(vector.z);
            return this;
        }

        public Vector3 ReadVector3(string xName = "x", string yName = "y", string zName = "z") =>
            new Vector3(this[xName].AsFloat, this[yName].AsFloat, this[zName].AsFloat);
    }

    public class JSONNumber : JSONNode
    {
        readonly float _value;

        public JSONNumber(float value) => _value = value;

        public override float AsFloat => _value;
        public override string ToString() => _value.ToString("R", CultureInfo.InvariantCulture);
    }

    public class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> _items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get => _items.TryGetValue(key, out var node) ? node : null;
            set => _items[key] = value;
        }

        public override string ToString() => "{" + string.Join(",", _items.Select(p => "\"" + p.Key + "\":" + p.Value)) + "}";
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> _items = new List<JSONNode>();

        public override void Add(JSONNode node) => _items.Add(node);
        public override string ToString() => "[" + string.Join(",", _items) + "]";
    }
}
