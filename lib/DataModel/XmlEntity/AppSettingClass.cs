using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity
{
    // Root of the key/value settings files in conf/ (SystemConfig.xml, DROCUMResource.xml,
    // WorkFlowConfig.xml, Station.xml, LogonConf.xml, AutoRegistConf.xml and the other
    // AppSettingClass files that ConfigManager loads).
    /// <summary>
    /// A list of key/value items: &lt;AppSettingClass&gt;&lt;data key="..." value="..." /&gt;...
    /// </summary>
    public class AppSettingClass
    {
        [XmlElement("data")]
        public Data[] data;

        public AppSettingClass()
        {
            data = new Data[0];
        }

        /// <summary>
        /// The value of the first item with this key (exact match), or null when no item has it.
        /// Setting a key that is not there appends a new item.
        /// </summary>
        public string this[string key]
        {
            get
            {
                Data item = Find(key);
                return item == null ? null : item.value;
            }
            set
            {
                Data item = Find(key);
                if (item != null)
                {
                    item.value = value;
                    return;
                }

                List<Data> items = new List<Data>(data ?? new Data[0]);
                items.Add(new Data { key = key, value = value });
                data = items.ToArray();
            }
        }

        /// <summary>
        /// The values in file order with repeated values left out (null values are skipped).
        /// </summary>
        public List<string> GetDataWithoutRepeat()
        {
            List<string> result = new List<string>();
            if (data == null)
                return result;

            foreach (Data item in data)
            {
                if (item != null && item.value != null && !result.Contains(item.value))
                    result.Add(item.value);
            }
            return result;
        }

        private Data Find(string key)
        {
            if (data == null)
                return null;

            foreach (Data item in data)
            {
                if (item != null && string.Equals(item.key, key, StringComparison.Ordinal))
                    return item;
            }
            return null;
        }
    }

    /// <summary>
    /// One key/value item. Lists show it by its value.
    /// </summary>
    public class Data
    {
        [XmlAttribute]
        public string key;

        [XmlAttribute]
        public string value;

        public override string ToString()
        {
            return value ?? string.Empty;
        }
    }
}
