/*
 * Runs a console client that points one KPnGapen at the server address from the command line and
 * logs in with the user and password given after it. Only after a successful login does it call
 * the remaining methods one after another on that same instance, printing each result. Later calls
 * therefore follow the login, and EjecutarSQL follows AsignaEmpresa. The using block disposes the
 * instance before "Dispose" is printed. Texto turns every result into printable text.
 */
using System;
using KPnGapenBD;

namespace Example
{
    /// <summary>
    /// Does the COM caller's part: Example.exe ADDRESS USER PASSWORD logs in to the application
    /// server at ADDRESS and calls each public method of KPnGapen once.
    /// </summary>
    class Program
    {
        static string Texto(object valor)
        {
            // An object[] prints as its elements joined by ", " inside braces, so { "a", 1 } gives
            // "{a, 1}". Any other value goes through Convert.ToString, which gives "" for null.
            return valor is object[] ? "{" + string.Join(", ", (object[])valor) + "}" : Convert.ToString(valor);
        }

        static void Main(string[] args)
        {
            using (var gapen = new KPnGapen())
            {
                // With fewer than three arguments an IndexOutOfRangeException comes from here or
                // from the login line, and the using block still disposes gapen.
                gapen.Set_Appserver("AppServer", args[0]);
                object dataOut;
                string error;
                // ProgramLogin answers 0 with an error text when the connection fails.
                if (gapen.ProgramLogin(new object[] { args[1], args[2] }, out dataOut, out error) != 0 || !string.IsNullOrEmpty(error))
                {
                    Console.WriteLine("ProgramLogin: " + error);
                    // Returning here leaves Main before "Dispose" is printed, though gapen is
                    // still disposed.
                    return;
                }
                Console.WriteLine("ProgramLogin: " + Texto(dataOut));

                int resultado = gapen.Generic(new object[] { "Parametro" }, out dataOut);
                Console.WriteLine("Generic: " + resultado + " " + Texto(dataOut));
                Console.WriteLine("BuscarFechaServidor: " + gapen.BuscarFechaServidor());
                gapen.ActualizarSalidas("NM001");
                Console.WriteLine("ActualizarSalidas: NM001");
                // The login user from args[1] is passed again as the fourth argument.
                gapen.BuscarPathProgramaArreglo(new object[] { "NM001" }, "/p", "A", args[1], out dataOut);
                Console.WriteLine("BuscarPathProgramaArreglo: " + Texto(dataOut));
                Console.WriteLine("GenerarRMT: " + gapen.GenerarRMT(new object[] { "RMT01", "2026" }));
                gapen.AsignaEmpresa(new object[] { "EMP01" });
                Console.WriteLine("AsignaEmpresa: EMP01");
                resultado = gapen.EjecutarSQL(new object[] { "SELECT * FROM EMPLEADOS" }, out dataOut, out error);
                Console.WriteLine("EjecutarSQL: " + resultado + " " + Texto(dataOut) + " " + error);

                Console.WriteLine("AS_GetProviderNames: " + Texto(gapen.AS_GetProviderNames()));
                // ownerData goes by ref to each provider call, so each call may replace it and the
                // next one receives whatever the previous left.
                object ownerData = "Owner";
                Console.WriteLine("AS_GetParams: " + Texto(gapen.AS_GetParams("dspEmpleados", ref ownerData)));
                int recsOut;
                object parametros = new object[] { "EMP01" };
                object registros = gapen.AS_GetRecords("dspEmpleados", -1, out recsOut, 0, "SELECT * FROM EMPLEADOS", ref parametros, ref ownerData);
                Console.WriteLine("AS_GetRecords: " + recsOut + " " + Texto(registros));
                Console.WriteLine("AS_DataRequest: " + Texto(gapen.AS_DataRequest("dspEmpleados", new object[] { "Dato" })));
                Console.WriteLine("AS_RowRequest: " + Texto(gapen.AS_RowRequest("dspEmpleados", "Fila", 1, ref ownerData)));
                parametros = "";
                gapen.AS_Execute("dspEmpleados", "DELETE FROM TEMPORAL", ref parametros, ref ownerData);
                Console.WriteLine("AS_Execute: " + Texto(parametros));
                int errorCount;
                object respuesta = gapen.AS_ApplyUpdates("dspEmpleados", "Delta", 0, out errorCount, ref ownerData);
                // Convert.ToString of DBNull.Value gives "", so DBNull is named outright to tell
                // it apart from an empty answer.
                Console.WriteLine("AS_ApplyUpdates: " + errorCount + " " + (respuesta is DBNull ? "DBNull" : Texto(respuesta)));
            }
            Console.WriteLine("Dispose");
        }
    }
}
