/*
 * Returns the MD5 hash of a string's UTF-8 bytes as lowercase hexadecimal: 32 characters for the
 * 16 hash bytes.
 */
using System;
using System.Text;
using System.Security.Cryptography; // for md5

[UnityEngine.NotConvertedAttribute]
[UnityEngine.NotRenamedAttribute]
public static class MD5Wrapper {

[UnityEngine.NotRenamedAttribute]
public static string Md5Sum(string strToEncrypt)
{
    System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
    byte[] bytes = ue.GetBytes(strToEncrypt);
 
    // hash bytes
    System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
    byte[] hashBytes = md5.ComputeHash(bytes);
 
    // Convert the hashed bytes to a string (base 16)
    string hashString = "";
 
    for (int i = 0; i < hashBytes.Length; i++)
    {
        // Each byte is padded to two digits, so 0x0A becomes "0a" rather than "a" and later digits
        // keep their places.
        hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
    }
 
    return hashString.PadLeft(32, '0');
}

}
