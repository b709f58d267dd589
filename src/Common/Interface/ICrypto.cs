/*
 * Contract for HMAC-SHA1 and HMAC-SHA256 digests of text under a string key, returned as raw
 * bytes.
 */
using UnityEngine;

namespace GalvaNor.Common.Interface
{
    public interface ICrypto
    {
        byte[] hmacSHA1(string text, string key);
        byte[] hmacSHA256(string text, string key);
    }
}
