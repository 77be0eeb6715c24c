namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// A system user as the edit form shows it, with the choices of the form.
    /// </summary>
    public class SystemUserEditViewModel
    {
        public int Id { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public string Description { get; set; }

        public bool IsBlocked { get; set; }

        public bool IsGlobal { get; set; }

        public string RolesString { get; set; }

        public string[] ExcludedPermissions { get; set; }

        public string[] Nodes { get; set; }

        public int? AccessLevelId { get; set; }

        public string RosMinTrudApiKey { get; set; }

        public AuthSettingsViewModel GlobalModel { get; set; }
    }
}
