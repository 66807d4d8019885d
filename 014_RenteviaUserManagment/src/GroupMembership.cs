/*
 * Plain data record linking a key holder to a group, with a type string and an encrypted
 * membership key.
 */
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IUserManagment;

namespace Rentevia.UserManagment
{
    public class GroupMembership : IGroupMembership
    {
        public string Id { get; set; }

        public string GroupId { get; set; }

        public string KeyHolderId { get; set; }

        public IGroup Group { get; set; }

        public IEncryptedAesKey EncryptedMembershipKey { get; set; }

        public string Type { get; set; }

        public bool IsOwner
        {
            // Case-sensitive string equality decides ownership.
            get { return Type == MembershipType.Owner; }
        }
    }
}
