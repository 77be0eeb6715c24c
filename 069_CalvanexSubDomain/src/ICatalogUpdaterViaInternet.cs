/*
 * Contract for updating the catalog over the network; it can be cancelled and returns no result.
 */
namespace Calvanex.Sub.Domain;

public interface ICatalogUpdaterViaInternet
{
    Task UpdateViaInternetAsync(CancellationToken cancellationToken);
}
