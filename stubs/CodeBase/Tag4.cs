// Stand-in for CodeBase's Tag4 and Field4 (see Code4.cs).
using System;

namespace CodeBase
{
    public class Tag4
    {
        internal readonly string Name;

        public Tag4(Data4 data, string name)
        {
            if (!data.Tags.ContainsKey(name)) throw new ArgumentException("No tag " + name + " in " + data.Name);
            Name = name;
        }
    }

    public class Field4
    {
        private readonly Data4 data;
        private readonly int field;

        public Field4(Data4 data, string name)
        {
            this.data = data;
            field = data.Table.FieldIndex(name);
            if (field < 0) throw new ArgumentException("No field " + name + " in " + data.Name);
        }

        /// <summary>The field of the current record at its full width.</summary>
        public string str()
        {
            return data.FieldValue(field);
        }
    }
}
