/*
 * Wraps an int with implicit conversions both ways, so SSN and int values can stand in for each
 * other.
 */
namespace KLP
{
    public struct SSN
    {
        private int RealValue;

        public SSN(int value)
        {
            this.RealValue = value;
        }

        public static implicit operator int(SSN value)
        {
            return value.RealValue;
        }

        public static implicit operator SSN(int value)
        {
            return new SSN(value);
        }
    }
}
