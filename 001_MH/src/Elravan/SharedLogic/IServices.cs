/*
 * The shared logic's handling of server services: AddServices takes the services of an answer
 * (JSON array), StoreServices applies the stored ones to the state, and UseServiceResult marks one
 * service, by id, as used.
 */
namespace Elravan.SharedLogic
{
    public interface IServices
    {
        void AddServices(string servicesJson);

        void StoreServices();

        void UseServiceResult(string id);
    }
}
