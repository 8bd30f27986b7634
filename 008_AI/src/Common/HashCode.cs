namespace AI.Common
{
    /// <summary>
    /// Combines the hash codes of several values: new HashCode(seed).Add(x).Add(y), then cast to
    /// int. A null value adds 0.
    /// </summary>
    public readonly struct HashCode
    {
        private readonly int _value;

        public HashCode(int seed)
        {
            _value = seed;
        }

        public HashCode Add<T>(T value) =>
            new HashCode(unchecked(_value * 31 + (value?.GetHashCode() ?? 0)));

        public static explicit operator int(HashCode hashCode) => hashCode._value;

        public static int Compute(params object[] values)
        {
            var hashCode = new HashCode(17);
            foreach (object value in values)
            {
                hashCode = hashCode.Add(value);
            }
            return (int)hashCode;
        }
    }
}
