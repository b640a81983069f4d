/*
 * Derives a salt as the lowercase hex MD5 digest of the player's first name, last name and session
 * token joined in that order.
 */
using UnityEngine;

public class XArmSecurity {
	
	
	public static string SECURITY_SESSIONTOKEN = "abc123";
	
		
	public static string SECURITY_GETSALT()
	{
		string salt = Globals.XARM_PLAYER.firstname + Globals.XARM_PLAYER.lastname + SECURITY_SESSIONTOKEN;
         System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
         byte[] saltBytes = encoding.GetBytes(salt);
        
         System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
         byte[] hash = md5.ComputeHash(saltBytes);

         string hashedValue = string.Empty;
         for (int i = 0; i < hash.Length; i++)
         {
             // Each byte becomes two lowercase hex digits. The padding restores leading zeros that
             // Convert.ToString drops, so 16 bytes give 32 characters.
             hashedValue += System.Convert.ToString(hash[i], 16).PadLeft(2, '0');
         }
         hashedValue = hashedValue.PadLeft(32, '0');
         
         return hashedValue;
	}
}
