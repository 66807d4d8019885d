// Stands in for the CredentialManagement package (the Windows Credential Manager wrapper), which
// is not served. Only the members CredentialsManager calls: credentials are kept in this process
// for its lifetime, and the prompt shows no window and answers Cancel.
using System.Collections.Generic;

namespace CredentialManagement
{
    public enum CredentialType
    {
        Generic = 1
    }

    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    public enum DialogResult
    {
        None,
        OK,
        Cancel
    }

    public class Credential
    {
        private static readonly Dictionary<string, Credential> Store = new Dictionary<string, Credential>();

        public Credential()
        {
        }

        public Credential(string username, string password, string target, CredentialType type)
        {
            Username = username;
            Password = password;
            Target = target;
            Type = type;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Target { get; set; }
        public CredentialType Type { get; set; }
        public PersistanceType PersistanceType { get; set; }

        public bool Save()
        {
            lock (Store)
            {
                Store[Target] = new Credential(Username, Password, Target, Type) { PersistanceType = PersistanceType };
                return true;
            }
        }

        public bool Load()
        {
            lock (Store)
            {
                if (!Store.TryGetValue(Target, out var stored))
                {
                    return false;
                }

                Username = stored.Username;
                Password = stored.Password;
                Type = stored.Type;
                PersistanceType = stored.PersistanceType;
                return true;
            }
        }

        public bool Exists()
        {
            lock (Store)
            {
                return Store.ContainsKey(Target);
            }
        }

        public bool Delete()
        {
            lock (Store)
            {
                return Store.Remove(Target);
            }
        }
    }

    public class VistaPrompt
    {
        public string Domain { get; set; }
        public bool ShowSaveCheckBox { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool GenericCredentials { get; set; }
        public bool SaveChecked { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public DialogResult ShowDialog()
        {
            return DialogResult.Cancel;
        }
    }
}
