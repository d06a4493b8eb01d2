// Stand-in for the host framework's parameter model, which can't be had: bricks of attributes
// addressed by their path, attributes that keep a value and tell whoever listens when it changes.
using System;
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using ParametersManager.Valorizations.Attributes;

namespace ParametersManager.Valorizations.Attributes
{
    public interface IAttribute
    {
        event EventHandler Changed;
        string AsString();
        object AsObject();
        void ChangeFrom(object sender, object value);
        void ChangeFromString(object sender, string value);
    }

    /// <summary>
    /// Keeps a string, a bool or a List&lt;string&gt;. A list is handed out as a copy, so a caller
    /// that edits what it got leaves the model as it is.
    /// </summary>
    public class ParameterAttribute : IAttribute
    {
        private object value;

        public ParameterAttribute(object value)
        {
            this.value = value;
        }

        public event EventHandler Changed;

        public string AsString()
        {
            return value == null ? string.Empty : value.ToString();
        }

        public object AsObject()
        {
            List<string> list = value as List<string>;
            return list != null ? new List<string>(list) : value;
        }

        public void ChangeFrom(object sender, object value)
        {
            if (Equals(this.value, value))
                return;
            this.value = value;
            if (Changed != null)
                Changed(sender, EventArgs.Empty);
        }

        public void ChangeFromString(object sender, string value)
        {
            ChangeFrom(sender, value);
        }
    }
}

namespace ParametersManager.Architecture
{
    /// <summary>
    /// Holds its attributes by their path inside the brick, such as "MDL#…|CFG#…|PRM#…|ATB#…".
    /// </summary>
    public class ParametersManagerBrick
    {
        private readonly Dictionary<string, IAttribute> attributes = new Dictionary<string, IAttribute>();
        private readonly List<string> paths = new List<string>();

        public IEnumerable<string> Paths
        {
            get { return paths; }
        }

        public IAttribute Add(string path, object value)
        {
            IAttribute attribute = new ParameterAttribute(value);
            if (!attributes.ContainsKey(path))
                paths.Add(path);
            attributes[path] = attribute;
            return attribute;
        }

        public object GetElement(string path)
        {
            IAttribute attribute;
            return attributes.TryGetValue(path, out attribute) ? attribute : null;
        }
    }
}

namespace ParametersManager.Valorizations
{
    /// <summary>
    /// A full path is the brick's id, then "|", then the path inside that brick.
    /// </summary>
    public static class ElementPath
    {
        public static IAttribute GetAttribute(string fullPath, IKernel kernel)
        {
            int split = fullPath.IndexOf('|');
            if (split < 0 || kernel == null)
                return null;
            ParametersManager.Architecture.ParametersManagerBrick brick =
                kernel.ElementsProvider.GetElement<ParametersManager.Architecture.ParametersManagerBrick>(fullPath.Substring(0, split));
            return brick == null ? null : brick.GetElement(fullPath.Substring(split + 1)) as IAttribute;
        }

        public static IAttribute GetExistingAttribute(string fullPath, IKernel kernel)
        {
            return GetAttribute(fullPath, kernel);
        }
    }
}
