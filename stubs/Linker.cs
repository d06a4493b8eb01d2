// Stand-in for the host framework's linker, which can't be had: it links an id of the panel's to
// a model attribute, tells the panel that attribute's value at once and at each change, and writes
// the panel's values back to it.
using System;
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using GUIDeviceLibrary.TopologyPanel;
using ParametersManager.Valorizations;
using ParametersManager.Valorizations.Attributes;

namespace Linker
{
    public class DataLinker
    {
        private readonly TopologyPanel panel;
        private readonly IKernel kernel;
        private readonly Dictionary<object, KeyValuePair<IAttribute, EventHandler>> links = new Dictionary<object, KeyValuePair<IAttribute, EventHandler>>();

        public DataLinker(TopologyPanel panel, IKernel kernel)
        {
            this.panel = panel;
            this.kernel = kernel;
        }

        /// <summary>A path that leads to no attribute links nothing.</summary>
        public void RegisterLink(object id, string path)
        {
            IAttribute attribute = ElementPath.GetAttribute(path, kernel);
            if (attribute == null)
                return;
            UnRegisterLink(id);
            EventHandler handler = delegate { panel.NotificationLinkedDataHasChanged(id, attribute.AsObject()); };
            attribute.Changed += handler;
            links[id] = new KeyValuePair<IAttribute, EventHandler>(attribute, handler);
            panel.NotificationLinkedDataHasChanged(id, attribute.AsObject());
        }

        public void UnRegisterLink(object id)
        {
            KeyValuePair<IAttribute, EventHandler> link;
            if (links.TryGetValue(id, out link))
            {
                link.Key.Changed -= link.Value;
                links.Remove(id);
            }
        }

        public void ChangeModelData(object id, object value)
        {
            KeyValuePair<IAttribute, EventHandler> link;
            if (links.TryGetValue(id, out link))
                link.Key.ChangeFrom(this, value);
        }
    }
}
