using System.Text;

public class Md5 {
	// lower-case hex MD5 of the text's UTF-8 bytes
	public static string Md5Sum(string Str)
	{
		byte[] Hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Str));
		StringBuilder SB = new StringBuilder();
		foreach (byte B in Hash)
			SB.Append(B.ToString("x2"));
		return SB.ToString();
	}
}
