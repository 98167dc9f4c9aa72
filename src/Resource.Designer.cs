#pragma warning disable 1591

namespace SelnoFen.Clientes {
	
	
	/// <summary>Clase que contiene al recurso</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
		
	}
}
#pragma warning restore 1591
