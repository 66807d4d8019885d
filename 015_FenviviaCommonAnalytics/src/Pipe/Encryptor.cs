/*
 * Before forwarding, walks the object by reflection and replaces each string property marked
 * SecEncryptedProperty, in place, with Base64 of the IV followed by the ciphertext. Marked
 * properties holding other values are descended into, and enumerables are walked item by item.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics.Pipe
{
	public class Encryptor<T> : AbstractMiddleWare<T, T>
	{
		private readonly ISecAesCryptoServiceProvider _cryptoService;
		private readonly IAesKey _key;
		public Encryptor(IReceiver<T> nextReceiver, IAesKey key) : base(nextReceiver)
		{
			_key = key;
			// One provider instance with CBC mode and zero padding serves every value this stage
			// encrypts.
			_cryptoService = CryptoServiceProviderFactory.Create(_key, CipherMode.CBC, PaddingMode.Zeros);
		}

		public override void Receive(T obj)
		{
			EncryptObject(obj);
			Forward(obj);
		}

		private byte[] CreateIv(byte[] value)
		{
			// The IV is the SHA-256 of the plaintext bytes combined with the key's ForHashing
			// bytes, cut to 16 bytes, the AES block size. Equal plaintexts under the same key
			// therefore get the same IV.
			var iv = HashUtils.ComputeSHA256Hash(CommonUtils.Combine(new[] {value, _key.ForHashing}));
			Array.Resize(ref iv, 16);
			return iv;
		}

		private string EncryptValue(string value)
		{
			var bytes = Encoding.UTF8.GetBytes(value);
			// The IV is set on the shared provider before each encryption and read back from it
			// afterwards, so these steps must stay together.
			_cryptoService.Iv = CreateIv(bytes);
			var encrypted = _cryptoService.EncryptAuthenticated(bytes);

			// Prepending the IV lets the receiving side split the first 16 bytes from the
			// ciphertext.
			return Convert.ToBase64String(CommonUtils.Combine(new[] {_cryptoService.Iv, encrypted}));
		}

		private void EncryptObject(object obj)
		{
			EncryptRecursive(obj);
		}

		private void EncryptRecursive(object obj)
		{
			if (obj == null)
			{
				return;
			}

			// Collections are handled before properties, so a collection object's own marked
			// properties are never examined.
			if (obj is IEnumerable enumerable)
			{
				foreach (object item in enumerable)
				{
					EncryptRecursive(item);
				}
				return;
			}

			// Only properties declared on the runtime type itself are checked; inherited ones are
			// not.
			var properties = obj.GetType().GetTypeInfo().DeclaredProperties;
			var encryptedProperties = properties.Where(prop => prop.IsDefined(typeof(SecEncryptedPropertyAttribute)));

			foreach (var propertyInfo in encryptedProperties)
			{
				var getter = propertyInfo.GetMethod;
				// Indexers and write-only properties are skipped.
				if (getter == null || getter.GetParameters().Length != 0)
				{
					continue;
				}

				var invoked = getter.Invoke(obj, new object[0]);
				
				// Non-string values, including null, are recursed into; null returns immediately.
				if (!(invoked is string input))
				{
					EncryptRecursive(invoked);
					continue;
				}

				var encrypted = EncryptValue(input);

				var setter = propertyInfo.SetMethod;
				// Without a usable one-argument setter, the encrypted value is computed and
				// discarded, leaving the property unchanged.
				if (setter == null || setter.GetParameters().Length != 1)
				{
					continue;
				}
				setter.Invoke(obj, new object[]{encrypted});
			}
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SecEncryptedPropertyAttribute : Attribute
	{
	}
}
