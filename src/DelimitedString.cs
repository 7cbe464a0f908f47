namespace App
{
    using System;

    /// <summary>
    /// Splits a string into comma-separated parts, each of which may split further on '@', and
    /// returns parts and subparts by index. Out-of-range indexes return an empty string instead of
    /// throwing, and the text is split again on every call.
    /// </summary>
    public sealed class DelimitedString
    {
        private int count;
        private string text;
        /// <summary>
        /// Empty parts still count: "a,,b" gives a Count of 3, while "" gives 0.
        /// </summary>
        public DelimitedString(string value)
        {
            text = value;
            if (text == "")
                count = 0;
            else
                count = System.Convert.ToInt32(value.Split(new Char[] { ',' }).Length);
        }

        public int Count() 
        {
            return count;
        }

        public int PartCount(int index) 
        {
            // An empty part reports 0 subparts rather than the 1 that Split would give, so
            // GetSubPart returns "" for it.
            if (GetPart(index) == "") 
            {
                return 0;
            }
            else 
            {
                return GetPart(index).Split(new Char[] { '@' }).Length;
            }
        }

        public string GetPart(int index) 
        {
            if (index > count - 1 || index < 0) 
            {
                return "";
            }
            else 
            {
                return text.Split(new Char[] { ',' })[index];
            }
        }
        /// <summary>
        /// For "x@y,z", GetSubPart(0,1) is "y", while GetSubPart(1,1) is "" because part "z" has
        /// only one subpart.
        /// </summary>
        public string GetSubPart(int index, int subIndex)
        {
            if (index > count - 1 ||  index < 0 ||  subIndex > PartCount(index) - 1 ||  subIndex < 0)
            {
                return "";
            }
            else
            {
                return text.Split(new Char[] { ',' })[index].Split(new Char[] { '@' })[subIndex];
            }
        }
    }
}
