/*
 * Marks a property for encryption with the given key in DeviceConfig's safe serialized form.
 */
using System;

namespace DeviceTestCommon
{
    [AttributeUsage(AttributeTargets.Property)]
    public class EncryptedAttribute : Attribute
    {
        public EncryptedAttribute(string secretKey)
        {
            SecretKey = secretKey;
        }

        public string SecretKey { get; }
    }
}
