// Stand-in for the Outlook object model as NetOffice wraps it (neither can be had here): only
// the members that src/Addin.cs and src/StorageItemTokenStore.cs call, and what the host needs
// to fill them. Storage items live as files in a folder of the host's choosing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NetOffice.OutlookApi.Enums;

namespace NetOffice.OutlookApi.Enums
{
    public enum OlDefaultFolders { olFolderNotes = 12 }
    public enum OlStorageIdentifierType { olIdentifyBySubject = 2 }
    public enum OlUserPropertyType { olText = 1, olDateTime = 5 }
}

namespace NetOffice.OutlookApi
{
    public class Application
    {
        private readonly _NameSpace _session;
        private readonly Explorer _explorer = new Explorer();

        /// <summary>
        /// The data directory holds one sub-folder a default folder, one file a storage item.
        /// </summary>
        public Application(string dataDirectory)
        {
            _session = new _NameSpace(dataDirectory);
        }

        public string Version
        {
            get { return "16.0"; }
        }

        public _NameSpace Session
        {
            get { return _session; }
        }

        public Explorer ActiveExplorer()
        {
            return _explorer;
        }
    }

    public class Explorer
    {
        private readonly List<object> _selection = new List<object>();

        /// <summary>
        /// The items selected in the host's list.
        /// </summary>
        public List<object> Selection
        {
            get { return _selection; }
        }
    }

    public class _NameSpace
    {
        private readonly string _dataDirectory;

        public _NameSpace(string dataDirectory)
        {
            _dataDirectory = dataDirectory;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return new MAPIFolder(Path.Combine(_dataDirectory, folderType.ToString()));
        }
    }

    public class MAPIFolder
    {
        private readonly string _path;

        public MAPIFolder(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Returns the folder's hidden item whose subject is storeID, a new empty one when there is
        /// none.
        /// </summary>
        public _StorageItem GetStorage(string storeID, OlStorageIdentifierType storageIdentifierType)
        {
            return new _StorageItem(Path.Combine(_path, storeID + ".storage"));
        }
    }

    /// <summary>
    /// A hidden item holding user properties, one line a property in its file: name, type, value.
    /// </summary>
    public class _StorageItem
    {
        private readonly string _file;
        private readonly UserProperties _userProperties = new UserProperties();

        public _StorageItem(string file)
        {
            _file = file;
            if (File.Exists(file))
            {
                foreach (var line in File.ReadAllLines(file))
                {
                    var parts = line.Split('\t');
                    var type = (OlUserPropertyType)Enum.Parse(typeof(OlUserPropertyType), parts[1]);
                    _userProperties.Add(parts[0], type).Value = Parse(type, parts[2]);
                }
            }
        }

        public UserProperties UserProperties
        {
            get { return _userProperties; }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllLines(_file, _userProperties.Select(p => p.Name + "\t" + p.Type + "\t" + Format(p.Value)));
        }

        private static string Format(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }
            return value == null ? string.Empty : value.ToString();
        }

        private static object Parse(OlUserPropertyType type, string text)
        {
            if (text.Length == 0)
            {
                return null;
            }
            if (type == OlUserPropertyType.olDateTime)
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            return text;
        }
    }

    public class UserProperties : List<UserProperty>
    {
        /// <summary>
        /// Null when the item has no property of that name.
        /// </summary>
        public UserProperty this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name); }
        }

        public UserProperty Add(string name, OlUserPropertyType type)
        {
            var property = new UserProperty(this, name, type);
            Add(property);
            return property;
        }
    }

    public class UserProperty
    {
        private readonly UserProperties _owner;

        public UserProperty(UserProperties owner, string name, OlUserPropertyType type)
        {
            _owner = owner;
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }
        public object Value { get; set; }

        /// <summary>
        /// Takes the property off its item; the object is left with no value.
        /// </summary>
        public void Delete()
        {
            _owner.Remove(this);
            Value = null;
        }
    }

    public class MailItem
    {
        private readonly List<Recipient> _replyRecipients = new List<Recipient>();
        private readonly List<Attachment> _attachments = new List<Attachment>();

        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }

        public List<Recipient> ReplyRecipients
        {
            get { return _replyRecipients; }
        }

        public List<Attachment> Attachments
        {
            get { return _attachments; }
        }
    }

    public class Recipient
    {
        public Recipient(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
    }

    public class Attachment
    {
        /// <summary>
        /// MAPI's PR_ATTACH_DATA_BIN: the attachment's bytes.
        /// </summary>
        public const string PrAttachDataBin = "http://schemas.microsoft.com/mapi/proptag/0x37010102";

        public Attachment(string fileName, byte[] data)
        {
            FileName = fileName;
            PropertyAccessor = new PropertyAccessor();
            PropertyAccessor.Properties[PrAttachDataBin] = data;
        }

        public string FileName { get; private set; }
        public PropertyAccessor PropertyAccessor { get; private set; }
    }

    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
        }

        public object GetProperty(string schemaName)
        {
            object value;
            if (!_properties.TryGetValue(schemaName, out value))
            {
                throw new ArgumentException("The property cannot be found: " + schemaName);
            }
            return value;
        }
    }
}
