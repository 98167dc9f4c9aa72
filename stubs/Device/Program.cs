// Stand-in for the phone: starts the app's launcher activity on the Android stand-in and drives it
// from standard input, one command a line, printing the screen after each.
using System;
using Device;
using SelnoFen.Clientes;

var url = Environment.GetEnvironmentVariable("CLIENTES_API_URL");
Constants.ApiUrl = string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/ClientesApi/" : url;
Telefono.Reiniciar(Environment.GetEnvironmentVariable("ANDROID_ID") ?? string.Empty);
Console.WriteLine(Telefono.Ejecutar("launch"));

string linea;
while ((linea = Console.ReadLine()) != null && linea.Trim() != "quit")
{
    Console.WriteLine(Telefono.Ejecutar(linea));
}
