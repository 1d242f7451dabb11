using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A product line of a weighing order with its first and second weight (grams).
    /// </summary>
    public class OrderLine : PersistentObject
    {
        private static int m_FakeIDs;
        private readonly int m_FakeID;

        /// <summary>
        /// A new line.
        /// </summary>
        public OrderLine()
        {
            m_FakeID = System.Threading.Interlocked.Decrement(ref m_FakeIDs);
        }

        internal override string TableName
        {
            get { return "OrderLines"; }
        }

        /// <summary>
        /// The ID of the line, or a negative number for a line not saved yet.
        /// </summary>
        public int FakeID
        {
            get { return IsNew ? m_FakeID : ID; }
        }

        /// <summary>The product weighed.</summary>
        public Product Product
        {
            get { return GetReference<Product>("ProductID"); }
            internal set { SetReference("ProductID", value); }
        }

        /// <summary>First weight in grams (null while not weighed).</summary>
        internal decimal? FirstWeight
        {
            get { return GetNullableDecimal("FirstWeight"); }
            set
            {
                this["FirstWeight"] = value;
                this["FirstWeightDate"] = value.HasValue ? (object)DateTime.Now : null;
            }
        }

        /// <summary>Second weight in grams (null while not weighed).</summary>
        internal decimal? SecondWeight
        {
            get { return GetNullableDecimal("SecondWeight"); }
            set
            {
                this["SecondWeight"] = value;
                this["SecondWeightDate"] = value.HasValue ? (object)DateTime.Now : null;
            }
        }

        /// <summary>True when both weights are taken.</summary>
        internal bool IsWeighed
        {
            get { return FirstWeight.HasValue && SecondWeight.HasValue; }
        }

        /// <summary>Net weight in grams: the difference of the two weights.</summary>
        internal decimal Net
        {
            get { return IsWeighed ? Math.Abs(FirstWeight.Value - SecondWeight.Value) : 0; }
        }

        /// <summary>Stores the line with its net weight.</summary>
        public override void Write()
        {
            if (IsWeighed && GetDecimal("Net") != Net)
                this["Net"] = Net;
            base.Write();
        }
    }
}
