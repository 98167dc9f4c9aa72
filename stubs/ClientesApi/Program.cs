// Replacement for the reseller server ClientesApi: dotnet run --project stubs/ClientesApi -- --urls http://127.0.0.1:5080
using ClientesApi;

ServidorClientes.Crear(args).Run();
