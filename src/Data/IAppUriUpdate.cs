/*
 * Declares events that carry a UriInfo for controller, BSE, BSE list, base entity and lookup URI
 * changes, plus methods that raise the controller, BSE, base entity and lookup ones.
 */
namespace Silver.Blazor.Editor.Data
{
    public interface IAppUriUpdate
    {
        event Action<UriInfo> ControllerUriUpdate;
        event Action<UriInfo> BSEUriUpdate;
        event Action<UriInfo> BSEListUriUpdate;
        event Action<UriInfo> BaseEntityUriUpdate;
        event Action<UriInfo> LookupUriUpdate;
        void InvokeControllerUriUpdate(UriInfo uri);
        void InvokeBSEUriUpdate(UriInfo uri);
        void InvokeBaseEntityUriUpdate(UriInfo uri);
        void InvokeLookupUriUpdate(UriInfo uri);
    }
}
