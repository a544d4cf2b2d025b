/*
 * Pairs an object type with a 64-bit serial as a mutable value type.
 */
using System;

namespace KLP
{
    public struct ObjectId
    {
        public ObjectId(ObjectType typeValue, Int64 serialValue)
        {
            this.type = typeValue;
            this.serial = serialValue;
        }

        public ObjectType type;
        public Int64 serial;
    }
}
