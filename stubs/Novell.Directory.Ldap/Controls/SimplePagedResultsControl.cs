// Stand-in for Novell.Directory.Ldap (not served by any registry): the paged-results control as
// the Calvanex Auth domain (002) uses it; sent and read as
// System.DirectoryServices.Protocols' PageResultRequestControl / PageResultResponseControl.
namespace Novell.Directory.Ldap.Controls
{
    /// <summary>
    /// Asks for one page of pageSize entries after the page that returned cookie (empty: the first
    /// page); in a response, Cookie is empty after the last page.
    /// </summary>
    public class SimplePagedResultsControl : LdapControl
    {
        public SimplePagedResultsControl(int pageSize, byte[] cookie)
        {
            Size = pageSize;
            Cookie = cookie;
        }

        public int Size { get; }

        public byte[] Cookie { get; }
    }
}
