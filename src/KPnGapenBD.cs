using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KactusDiscovery;
using KPnGapenBD.ServiceReference;

namespace KPnGapenBD
{
    /// <summary>
    /// This class is exposed to COM under a fixed Guid and ProgId. Changing either one breaks every
    /// client that has already registered against them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F543ABE9-12AC-413A-B7BB-0FCE5F315E97")]
    [ProgId("KPnGapenBD.KPnGapen")]
    public class KPnGapen : IKPnGapen, Midas.IAppServer, IDisposable
    {
        #region Generic Appserver Commands

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                var result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    // A null reply from the server becomes DBNull.Value, so the COM caller
                    // receives an empty Variant instead of a null object.
                    return DBNull.Value;
                }
                else
                {
                    return result;
                }

            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);

            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                // Only one retry is made. An exception from InicializaServer or from this second
                // call leaves the catch block as it is and is not wrapped in a COMException.
                var result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                // Not retried: the server may already have applied the delta.
                throw new COMException(e.GetType().FullName + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // The service contract takes Params as object[], so a lone value from the COM caller
            // is wrapped in a one-element array. For example, a string "X" is sent as { "X" }.
            object[] arrParam;

            if (CommandText == null)
                CommandText = "";

            // DBNull from the COM side becomes an empty string, so the call below sends { "" }
            // instead of a DBNull element.
            if (Params is DBNull)//prevent null dereference DBNUll.Value
                Params = "";

            // The DBNull test can never be true here because DBNull was already replaced above.
            // The array test alone decides the branch.
            if (Params is object[] && !(Params is System.DBNull))
                arrParam = (object[])Params;
            else
            {
                arrParam = new object[1];
                arrParam[0] = Params;
            }

            try
            {
                var result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParam, ref OwnerData);
                // Params is passed by ref, so the caller gets back the array as the server left it.
                Params = arrParam;
                return result;
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                // arrParam may already have been changed by the failed call, because it is passed
                // by ref. It is sent again as it now stands.
                var result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParam, ref OwnerData);
                Params = arrParam;
                return result;
            }
            catch (TimeoutException)
            {
                //Falla de Tiempo de Espera
                InicializaServer();
                var result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParam, ref OwnerData);
                Params = arrParam;
                return result;
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] arrParam;

            // Any value that is neither DBNull nor an object[] fails this cast. The cast runs
            // before the try, so that InvalidCastException reaches the COM caller without being
            // wrapped.
            if (!(Data is DBNull))
                arrParam = (object[])Data;
            else
            {
                // DBNull is sent as a one-element array holding an empty string, which matches how
                // Generic treats DBNull.
                arrParam = new object[1];
                arrParam[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, arrParam);
            }

            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                return com.AS_DataRequest(ProviderName, arrParam);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);

            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);

            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }

        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {

            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);

            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);

            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }

        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // Falla de Infraestructura de Comunicación
                throw new COMException(e.Message);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);

            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }


        #endregion

        // inicializa la   variable global com
        IAppServerService com;
        /// <summary>
        /// This fixed text is appended to the exception type name when a call fails on a timeout or
        /// a dropped connection and is not retried.
        /// </summary>
        string MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region Atributos
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        string g_valueA;
        string g_valueB;

        /// <summary>
        /// Rebuilds the channel from the endpoint values kept by the last Set_Appserver call and
        /// logs in again with the input kept by the last ProgramLogin call. If neither has run yet,
        /// both are replayed with null.
        /// </summary>
        private void InicializaServer()
        {
            // A new channel is needed first because the service contract requires a session, so
            // the old faulted channel cannot be reused and the login must be repeated on the new
            // one.
            Set_Appserver(g_valueA, g_valueB);
            // ProgramLogin catches CommunicationException and TimeoutException itself and returns
            // 0 for them, so a failed re-login does not throw here; only a return of exactly 1 is
            // turned into a COMException carrying the server's error text.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }
        #endregion

        #region Constructor
        //Constructor de la clase
        public KPnGapen()
        {
        }
        #endregion


        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // The previous channel is aborted, as after a dropped connection it cannot be closed.
            if (com != null)
                ((IClientChannel)com).Abort();
            com = new ServiceWrapper<IAppServerService>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
            //No deja hacer nada
        }

        /// <summary>
        /// A faulted channel has to be aborted because calling Close on it throws. Any other state
        /// is closed normally. If Set_Appserver was never called, nothing happens.
        /// </summary>
        public void Dispose()
        {
            // Close the client by using the best method available:
            if (com != null)
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
        }

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // The input is stored before the cast and the call, so InicializaServer replays it
                // even if this login fails.
                g_data_in = p_data_in;
                object[] in_param = (object[])p_data_in;
                object[] out_param;

                var result = com.ProgramLogin(in_param, out out_param, out p_txtError);
                p_data_out = out_param;
                return result;
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                // A connection or timeout failure returns 0 with the error text instead of
                // throwing, so callers must check p_txtError and not only the return value.
                p_data_out = 0; p_txtError = e.Message; return 0;
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                p_data_out = 0; p_txtError = e.Message; return 0;
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] arrDataIN;

            // DBNull becomes { "" }. Any other value must already be an object[], because this
            // cast sits outside the try and a bad cast is not wrapped.
            if (pDataIN is DBNull)
            {
                arrDataIN = new object[1];
                arrDataIN[0] = "";
            }
            else
                arrDataIN = (object[])pDataIN;

            try
            {
                object[] out_param;
                var result = com.Generic(arrDataIN, out out_param);
                pDataOUT = out_param;
                return result;
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                throw new COMException(e.GetType().FullName + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                // Connection and timeout failures throw here without reconnecting. Only the AS_
                // calls that have a retry, and EjecutarSQL, log in again.
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast sits inside the try, so a value that is not an object[] comes back as a
                // COMException with the type name.
                object[] in_param = (object[])pArrPrograma;
                object[] out_param;
                com.BuscarPathProgramaArreglo(in_param, pStParams, pStTipUsua, pStCodUsua, out out_param);
                pDataOUT = out_param;
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] in_param = (object[])pDataIN;

                return com.GenerarRMT(in_param);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try 
            {
                object[] in_param = (object[])pDataIN;
                com.AsignaEmpresa(in_param);
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException e) //Falla de Infraestructura de Comunicación
            {
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] in_param = (object[])pDataIN;
                object[] out_param;
                // The call is retried once after a re-login on a dropped connection. A timeout is
                // not retried, because the SQL may already have run on the server.
                var result = com.EjecutarSQL(in_param, out out_param, out pStError);
                pDataOUT = out_param;
                return result;
            }
            catch (FaultException e)
            {
                //Falla de Negocio
                throw new COMException(e.Message);
            }
            catch (CommunicationException)
            {
                // Falla de Infraestructura de Comunicación
                InicializaServer();
                // pDataIN is cast again because the first cast inside the try is not in scope
                // here.
                object[] in_param = (object[])pDataIN;
                object[] out_param;

                var result = com.EjecutarSQL(in_param, out out_param, out pStError);
                pDataOUT = out_param;
                return result;
            }
            catch (TimeoutException e)
            {
                //Falla de Tiempo de Espera
                throw new COMException(e.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception e)
            {
                //Falla de Tipo de Excepcion no Identificada
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

    }
    #region Interface
    /// <summary>
    /// This is the COM-visible contract for the login, utility and query calls. The AS_ calls come
    /// through Midas.IAppServer instead. Methods added to the class must also be declared here to
    /// be callable from the COM dispatch interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("47B15A06-BE6A-49E7-9966-6BF3C87920C1")]
    public interface IKPnGapen
    {
        #region Metodos
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        #endregion
    }
    #endregion
}
