// Stands in for an OData data source so the editor's OData service can be tried.
// Run: dotnet run --project stubs/ODataServer -- --urls http://127.0.0.1:5090
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Routing.Controllers;
using Microsoft.OData.ModelBuilder;

// Serves two fixed in-memory entity sets, Customers and Orders, under the odata route, with
// select, filter, orderby, expand and count enabled and $top limited to 100.
var mb = new ODataConventionModelBuilder();
mb.EntitySet<Customer>("Customers");
mb.EntitySet<Order>("Orders");

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://127.0.0.1:5090");
builder.Services.AddControllers().AddOData(o => o
    .AddRouteComponents("odata", mb.GetEdmModel())
    .Select().Filter().OrderBy().Expand().Count().SetMaxTop(100));

var app = builder.Build();
app.MapControllers();
app.Run();

public class Customer { public int Id { get; set; } public string Name { get; set; } public string City { get; set; } public DateTimeOffset Since { get; set; } }
public class Order { public int Id { get; set; } public int CustomerId { get; set; } public decimal Total { get; set; } public bool Shipped { get; set; } }

public class CustomersController : ODataController
{
    [EnableQuery]
    public IQueryable<Customer> Get() => new Customer[]
    {
        new() { Id = 1, Name = "Alice", City = "Berlin", Since = new(2020, 1, 15, 0, 0, 0, TimeSpan.Zero) },
        new() { Id = 2, Name = "Bob", City = "Paris", Since = new(2021, 6, 1, 0, 0, 0, TimeSpan.Zero) },
        new() { Id = 3, Name = "Chen", City = "Vienna", Since = new(2023, 3, 9, 0, 0, 0, TimeSpan.Zero) },
    }.AsQueryable();
}

public class OrdersController : ODataController
{
    [EnableQuery]
    public IQueryable<Order> Get() => new Order[]
    {
        new() { Id = 10, CustomerId = 1, Total = 99.50m, Shipped = true },
        new() { Id = 11, CustomerId = 1, Total = 12.00m, Shipped = false },
        new() { Id = 12, CustomerId = 2, Total = 250.75m, Shipped = true },
        new() { Id = 13, CustomerId = 3, Total = 5.25m, Shipped = false },
    }.AsQueryable();
}
