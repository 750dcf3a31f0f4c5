// Stand-in for the application server, a whole program of its own that can't be had here. It
// hosts IAppServerService over net.tcp, one service instance per session, with no database: each
// reply is computed from the request and the session's own state.
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using KPnGapenBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class AppServerService : IAppServerService
    {
        static readonly string[] Proveedores = { "dspEmpleados", "dspNomina" };

        // Estado de la sesion
        string usuario;
        string empresa;

        /// <summary>
        /// The provider calls need a logged-in session and a provider name that the server knows.
        /// </summary>
        void ValidaProveedor(string ProviderName)
        {
            if (usuario == null)
                throw new FaultException("Sesion sin usuario");
            if (!Proveedores.Contains(ProviderName))
                throw new FaultException("Proveedor desconocido: " + ProviderName);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidaProveedor(ProviderName);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidaProveedor(ProviderName);
            RecsOut = Params.Length;
            return ProviderName + " " + CommandText + " (" + string.Join(",", Params) + ")";
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidaProveedor(ProviderName);
            return ProviderName + " (" + string.Join(",", Data) + ")";
        }

        public object AS_GetProviderNames()
        {
            return string.Join(",", Proveedores);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidaProveedor(ProviderName);
            return ProviderName + " " + OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidaProveedor(ProviderName);
            return ProviderName + " " + RequestType + " " + Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidaProveedor(ProviderName);
            Params = CommandText + " ejecutado por " + usuario;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            if (string.IsNullOrEmpty((string)pDataIN[1]))
            {
                pStError = "Clave vacia para " + pDataIN[0];
                return 1;
            }
            usuario = (string)pDataIN[0];
            pDataOUT = new object[] { "Bienvenido " + usuario };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = new object[] { usuario }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            if (string.IsNullOrEmpty(pStCodProg))
                throw new FaultException("Codigo de programa vacio");
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = pArrPrograma.Select(p => (object)(pStTipUsua + "\\" + pStCodUsua + "\\" + p + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            empresa = (string)pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = new object[] { pDataIN[0], usuario, empresa };
            pStError = "";
            return 0;
        }
    }

    public class Program
    {
        /// <summary>
        /// Opens the service (AppServerService unless another type is given) on a net.tcp address
        /// with security mode None, passing the text of a FaultException on to the client.
        /// </summary>
        public static ServiceHost Inicia(string address, Type servicio = null)
        {
            var host = new ServiceHost(servicio ?? typeof(AppServerService));
            host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None), address);
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "net.tcp://localhost:8523/AppServer";
            Inicia(address);
            Console.WriteLine("AppServer en " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
