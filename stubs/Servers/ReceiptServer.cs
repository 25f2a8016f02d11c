// Stand-in for the store's receipt check (http://iap-verify.example:7671/IapStatServer/VerifyAgPay and VerifyAwsPay): every receipt is answered as not valid.
using System;
using System.Text;

public static class ReceiptServer
{
	public static byte[] Verify(string path)
	{
		Console.WriteLine("receipt check " + path + ": not valid");
		return Encoding.ASCII.GetBytes("fail");
	}
}
