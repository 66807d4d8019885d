/*
 * Persists an observable settings object as JSON under the user's local application data folder,
 * writing the whole object again on every PropertyChanged event.
 */
using System;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using Rentevia.Common.IO;
using System.IO;
using Newtonsoft.Json;
using Rentevia.Resources;
using System.Linq.Expressions;

namespace Rentevia.Session.Settings
{
	public class ObservablePersitanceObject<T> : ObservableObject
	{       
        public ObservablePersitanceObject()
		{
            Loaded = false;
            this.PropertyChanged += ObservablePersitanceObject_PropertyChanged;
		}

        [JsonIgnore]
		public bool Loaded { get; set; }

        public void Save()
        {
            // While Loaded is false, nothing is written and the folder is not created.
            if (!this.Loaded) return;

            String result = JsonConvert.SerializeObject(this);

            // The folder must exist first because File.WriteAllText throws when the target
            // directory is missing.
            if(!Directory.Exists(IOUtils.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Internals.AppDataFolder)))
            {
                Directory.CreateDirectory(IOUtils.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Internals.AppDataFolder));
            }

            // The file is named after the type argument, lowercased: for KeyServerSettings it is
            // keyserversettings.json. Loaded is left out by JsonIgnore.
            File.WriteAllText((Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Internals.AppDataFolder, typeof(T).Name.Replace(".settings", String.Empty).ToLower() + ".json")), result);
        }

        void ObservablePersitanceObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
            this.Save();
		}
	}
}
