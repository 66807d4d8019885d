/*
 * Wraps a RegularGroup model for display as a key holder. It copies the model's Id into both
 * ModelId and KeyHolderId, and its Name into DisplayName.
 */
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.UI.ViewModels
{
    public partial class RegularGroupViewModel : KeyHolderViewModel
    {
        private RegularGroup model;
        public RegularGroup Model
        {
            get { return this.model; }
            private set { this.model = value; }
        }

        private string modelId;
        public string ModelId
        {
            get { return this.modelId; }
            protected set { this.modelId = value; }
        }

        public RegularGroupViewModel(RegularGroup model)
        {
            this.Model = model;
            this.KeyHolder = model;

            this.ModelId = model.Id;
            this.KeyHolderId = model.Id;
            this.DisplayName = model.Name;

            this.Type = KeyHolderViewModelType.RegularGroup;

            // The model is complete when passed in, so loading is marked successful at once.
            this.IsLoadingSuccess = true;
        }
    }
}
