namespace ProtoBuf
{
    /// <summary>
    /// Token used for tracking sub-objects
    /// </summary>
    public struct SubItemToken
    {
        /// <summary>
        /// Only this assembly can create the token or read its value, so callers just pass it back.
        /// </summary>
        internal readonly int value;
        internal SubItemToken(int value) { this.value = value; }
    }
}
