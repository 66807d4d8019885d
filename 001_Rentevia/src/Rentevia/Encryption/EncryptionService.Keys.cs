using Rentevia.UI.WPF;
using Newtonsoft.Json;
using Fenvivia.Common.Cryptography;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Rentevia.Encryption
{
	public partial class EncryptionService
	{
		/// <summary>
		/// The program's one instance, the one ServicesHolder created.
		/// </summary>
		public static EncryptionService Instance => (EncryptionService)BCApp.ServicesHolder.EncryptionService;

		/// <summary>
		/// The salt is a fixed prefix plus the email, so a given passphrase and email always yield
		/// the same hash.
		/// </summary>
		public string GetPasswordHash(string password, string email)
		{
			var salt = Encoding.UTF8.GetBytes(ResourceStrings.ResolveString(-1103129386) + email);
			var pbkdf2 = new SecRfc2898DeriveBytes(HMAC.SHA512, Encoding.UTF8.GetBytes(password), salt, 5000);
			return Convert.ToBase64String(pbkdf2.GetBytes(2 * 24));
		}

		/// <summary>
		/// Builds a new key set protected by the password and exports it as Base64 JSON between
		/// marker lines. The salt and the iterations go into the JSON, as they are needed to
		/// re-derive the key that protects the private key.
		/// </summary>
		public string GenerateMasterKey(string password, CancellationToken token)
		{
			var salt = Fenvivia.Common.Cryptography.Random.GetBytes(24);
			var iterations = 100000;

			var keys = CreateKeys(GetAesKey(password, salt, iterations), token);
			var data = JsonConvert.SerializeObject(new
			{
				privatekey = keys.EncryptedPrivateKey.Value,
				publickey = keys.PublicKey.AsString(),
				aeskey = keys.EncryptedAesKey.Value,
				iterations,
				salt
			});

			var returnValue = new StringBuilder(ResourceStrings.ResolveString(-1103129556));
			returnValue.AppendLine();
			returnValue.AppendLine(SpliceText(Convert.ToBase64String(Encoding.UTF8.GetBytes(data)), 64));
			returnValue.Append(ResourceStrings.ResolveString(-1103129584));

			return returnValue.ToString();
		}

		public static string SpliceText(string text, int lineLength)
		{
			return Regex.Replace(text, ResourceStrings.ResolveString(-1103129204) + lineLength + ResourceStrings.ResolveString(-1103129194), ResourceStrings.ResolveString(-1103129191) + Environment.NewLine);
		}
	}
}
