/*
 * Wrapper structs that each hold one private value and convert implicitly to and from it, so a
 * GSN, CategoryID or RoomID can be passed wherever a long or int is expected, and back again. A
 * default instance holds zero, or a null array in the case of Buffer.
 */
namespace KLP
{
    // Values that wrap one field and convert implicitly both ways, as SSN does. Buffer lives in
    // KLP so that the name does not mean System.Buffer.
    public struct GSN
    {
        private long RealValue;

        public GSN(long value)
        {
            this.RealValue = value;
        }

        public static implicit operator long(GSN value)
        {
            return value.RealValue;
        }

        public static implicit operator GSN(long value)
        {
            return new GSN(value);
        }
    }

    public struct CategoryID
    {
        private int RealValue;

        public CategoryID(int value)
        {
            this.RealValue = value;
        }

        public static implicit operator int(CategoryID value)
        {
            return value.RealValue;
        }

        public static implicit operator CategoryID(int value)
        {
            return new CategoryID(value);
        }
    }

    public struct RoomID
    {
        private long RealValue;

        public RoomID(long value)
        {
            this.RealValue = value;
        }

        public static implicit operator long(RoomID value)
        {
            return value.RealValue;
        }

        public static implicit operator RoomID(long value)
        {
            return new RoomID(value);
        }
    }

    /// <summary>
    /// Both conversions hand over the same array reference without copying it. A change made
    /// through the byte[] is seen through the Buffer, and a Buffer built from null converts back to
    /// null.
    /// </summary>
    public struct Buffer
    {
        private byte[] RealValue;

        public Buffer(byte[] value)
        {
            this.RealValue = value;
        }

        public static implicit operator byte[](Buffer value)
        {
            return value.RealValue;
        }

        public static implicit operator Buffer(byte[] value)
        {
            return new Buffer(value);
        }
    }
}
