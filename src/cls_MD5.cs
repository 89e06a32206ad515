/*
 * Hashes the ASCII bytes of a string with MD5 and returns lowercase hex, either the middle 16
 * characters or the full 32.
 */
using System.Text;
using System.Security.Cryptography;
using JsonFx.Json;

public class cls_MD5
{
	
	/// <summary>
	/// MD5 16
	/// </summary>
	public static string GetMD5(string strPwd, int length)
	{
		byte[] strByte= Encoding.ASCII.GetBytes(strPwd);
		byte[] b = new MD5CryptoServiceProvider().ComputeHash(strByte);
		StringBuilder sb = new StringBuilder();
		
		switch( length )
		{
		case 16:
			// Length 16 takes the middle eight bytes, 4 through 11, giving 16 hex characters.
			for (int i = 4; i < 12; i++)
				sb.Append(b[i].ToString("x2"));
			break;
		case 32:
			for (int i = 0; i < 16; i++)
				sb.Append(b[i].ToString("x2"));
			break;
		// MD5 yields 16 bytes, so any other length gives the same 32 characters as case 32.
		default:
			for (int i = 0; i < b.Length; i++)
				sb.Append(b[i].ToString("x2"));
			break;
		}
		
		return sb.ToString();
	}
	
	public static string GetMD5(string strPwd)
	{
		return GetMD5( strPwd, 32 );
	}
}
