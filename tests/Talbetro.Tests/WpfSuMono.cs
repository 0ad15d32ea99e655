using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Talbetro.Tests
{
    /// <summary>
    /// Mono has no WPF: code under test that names System.Windows.MessageBox in an error branch cannot even be
    /// compiled by the JIT there. Under Mono this hands the runtime a PresentationFramework holding just that
    /// type, whose Show answers MessageBoxResult.None; on Windows the real assembly loads and this does nothing.
    /// </summary>
    internal static class WpfSuMono
    {
        private static Assembly finto;

        public static void Prepara()
        {
            if (Type.GetType("Mono.Runtime") == null || finto != null) return;
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
            ModuleBuilder mb = ab.DefineDynamicModule("PresentationFramework");
            EnumBuilder risultato = mb.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int));
            Type tipoRisultato = risultato.CreateType();
            TypeBuilder tb = mb.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            ILGenerator il = tb.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, tipoRisultato, new[] { typeof(string) }).GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            tb.CreateType();
            finto = ab;
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationFramework,") ? finto : null;
        }
    }
}
