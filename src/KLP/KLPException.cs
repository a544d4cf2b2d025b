/*
 * Serializable exception type that carries only a message string.
 */
namespace KLP
{
    using System;

    [Serializable]
    public class KLPException : Exception
    {
        public KLPException(string msg) : base(msg)
        {
        }
    }
}
