/*
 * Holds two values, where First can be reassigned and Second cannot, and compares pairs by their
 * values.
 */
using System;

namespace KLP
{
    public class Pair<FirstType, SecondType>
    {
        FirstType first;
        SecondType second;

        public Pair(FirstType first, SecondType second)
        {
            this.first = first;
            this.second = second;
        }

        public FirstType First
        {
            get
            {
                return this.first;
            }

            set
            {
                this.first = value;
            }
        }

        public SecondType Second
        {
            get
            {
                return this.second;
            }
        }

        /// <summary>
        /// True only for another Pair with exactly the same type arguments whose elements are both
        /// null or equal by their own Equals. For example, two Pair&lt;string,int&gt; holding ("a",
        /// 1) are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }
            if (obj == this)
            {
                return true;
            }

            Pair<FirstType, SecondType> pair = obj as Pair<FirstType, SecondType>;
            if (pair == null)
            {
                return false;
            }

            return
                        (this.first == null && pair.first == null || this.first != null && this.first.Equals(pair.first))
                        && (this.second == null && pair.second == null || this.second != null && this.second.Equals(pair.second));
        }

        public override int GetHashCode()
        {
            // From the same fields as Equals, so that equal pairs hash alike.
            int firstHash = (this.first == null) ? 0 : this.first.GetHashCode();
            int secondHash = (this.second == null) ? 0 : this.second.GetHashCode();
            // Example: element hashes 2 and 5 combine to 2*31+5 = 67, and overflow wraps under the
            // default unchecked arithmetic. Setting First changes the hash, so a pair used as a
            // dictionary key must keep First unchanged.
            return firstHash * 31 + secondHash;
        }
    }
}
