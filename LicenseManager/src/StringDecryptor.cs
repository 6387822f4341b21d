/*
 * Recovers a string by XOR-ing every character with one fixed key, then interning it; a separate
 * class exposes two shared static hashtables.
 */
using System;
using System.Collections;

internal static class StringDecryptor {
	internal static String Decrypt(string text) {
        char[] charArray;
        // Each character is XOR-ed on its own, so the backward walk gives the same result as a
        // forward one.
        for (int i = (charArray = text.ToCharArray()).Length; i > 0; i--)
            charArray[i - 1] ^= '\x005a';
        // Interning makes equal results share a single instance.
        return string.Intern(new string(charArray));
    }

}


internal class StringCaches {
    internal static System.Collections.Hashtable Cache;
    internal static System.Collections.Hashtable Lookup;
}
