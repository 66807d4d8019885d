/*
 * Installs the concrete implementation behind each static service facade (HTTP, storage,
 * cryptography, file system, collections, threading and others), then raises Initialized. Handlers
 * of that event can rely on every assignment being in place.
 */
using System.Collections.Generic;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.IO;
using Fenvivia.Common.Net4.Helpers;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Threading;
using Console = Fenvivia.Common.Helpers.Console;

namespace Fenvivia.Common
{
	public static class ImplementationConfig
	{
		/// <summary>
		/// Raised at the end of Configure, once logging and the other services can be used.
		/// </summary>
		public static event System.EventHandler Initialized;

		public static void Configure(Dictionary<System.Type, List<string>> apiKeys)
		{
			// The API keys dictionary is stored as given, keyed by type with a list of keys for
			// each.
			ApiKeys.Keys = apiKeys;
			HttpClientFactory.Implementation = new HttpClientFactoryImpl();
			UploadHttpClientFactory.Implementation = new UploadHttpClientFactoryImpl();
			StorageService.Implementation = new StorageServiceImpl();
			CryptoServiceProviderFactory.Implementation = new CryptoServiceProviderFactoryImpl();
			RSAUtils.Implementation = new RsaParameterConverter();
			Cryptography.Random.Implementation = new SecureRandomSource();
			HashUtils.Implementation = new HashUtilsImpl();
			Helpers.AsyncHelpers.Implementation = new SyncAsyncRunner();
			DispatcherHelper.Implementation = new WpfDispatcherHelper();
			ProtectedData.Implementation = new DpapiProtector();
			Console.Implementation = new NullConsole();
			EnvironmentUtils.Implementation = new EnvironmentUtilsImpl();
			Launcher.Implementation = new WebsiteLauncher();
			SSLVerifierHelper.Implementation = new SSLVerifierHelperImpl();
			IO.Directory.Implementation = new CacheAwareDirectoryImpl();
			IO.File.Implementation = new CacheAwareFileImpl();
			IO.ExceptionConverter.Implementation = new ExceptionConverterImpl();
			Collections.CollectionFactory.Implementation = new CollectionFactoryImpl();
			IO.DirectoryWatcherFactory.Implementation = new DirectoryWatcherFactoryImpl();
			Parallel.Implementation = new ParallelImpl();
			IO.Path.Implementation = new IO.PathImpl();
			HttpClientFactory.Implementation = new HttpClientFactoryImpl();

			// Raised last so handlers see every implementation assigned; with no subscribers the
			// null check skips the call.
			Initialized?.Invoke(null, System.EventArgs.Empty);
		}
	}
}
