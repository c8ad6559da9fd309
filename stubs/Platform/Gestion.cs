// Stand-in for the agent desktop's session context in the maker's platform library,
// JalveTix.EvolutionLibrary.Gestion (the current transaction, its agent, customer and campaign), and
// for its English view EvoAPI: both read the file store (transaction.txt, agent.txt, customer files,
// contacts, outcomes.txt) of the EvolutionDb_ connection string, kept once per request.
using System;
using System.Collections.Generic;
using System.IO;
using JalveTix.EvolutionLibrary.Models;
using Stubs.Platform;

namespace JalveTix.EvolutionLibrary
{
    /// <summary>
    /// The agent's current work item ("gestión").
    /// </summary>
    public static class Gestion
    {
        /// <summary>
        /// Whether a transaction is loaded (the store has a transaction.txt).
        /// </summary>
        public static bool IsLoaded
        {
            get { return TransactionFile() != null; }
        }

        /// <summary>
        /// The customer of the transaction, one instance for the whole request; null when none.
        /// </summary>
        public static Cliente Cliente
        {
            get { return FileStore.PerRequest("Cliente", Cliente.Load); }
        }

        /// <summary>
        /// Closes the transaction with an outcome: records IdFinal and FechaFinal in transaction.txt.
        /// </summary>
        public static void FinalGestion(int idFinal, object arg2 = null, object arg3 = null, object arg4 = null)
        {
            Dictionary<string, string> values = TransactionFile();
            if (values == null) throw new InvalidOperationException("No transaction is loaded.");
            values["IdFinal"] = idFinal.ToString();
            values["FechaFinal"] = FileStore.FromDate(DateTime.Now);
            FileStore.Write(Path.Combine(Store, "transaction.txt"), values);
        }

        private static string Store
        {
            get { return FileStore.Named("EvolutionDb_"); }
        }

        private static Dictionary<string, string> TransactionFile()
        {
            return FileStore.Read(Path.Combine(Store, "transaction.txt"));
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            string value;
            return values != null && values.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// The current transaction.
        /// </summary>
        public static class Transaccion
        {
            /// <summary>
            /// The transaction's id; 0 when none is loaded.
            /// </summary>
            public static long IdTransaccion
            {
                get { return FileStore.ToLong(Value(TransactionFile(), "IdTransaccion")); }
            }

            /// <summary>
            /// The contact that opened the transaction; null when there is none.
            /// </summary>
            public static Contacto ContactoInicial
            {
                get
                {
                    return FileStore.PerRequest("ContactoInicial",
                        () => Contacto.Load(Store, FileStore.ToLong(Value(TransactionFile(), "IdContacto"))));
                }
            }
        }

        /// <summary>
        /// The agent of the session (agent.txt).
        /// </summary>
        public static class Agente
        {
            public static string Nombre
            {
                get { return Value(FileStore.Read(Path.Combine(Store, "agent.txt")), "Nombre"); }
            }

            public static string Apellido1
            {
                get { return Value(FileStore.Read(Path.Combine(Store, "agent.txt")), "Apellido1"); }
            }

            public static long IdAgente
            {
                get { return FileStore.ToLong(Value(FileStore.Read(Path.Combine(Store, "agent.txt")), "IdAgente")); }
            }

            public static SesionAgente Sesion
            {
                get { return new SesionAgente(FileStore.ToLong(Value(FileStore.Read(Path.Combine(Store, "agent.txt")), "IdSesionAgente"))); }
            }
        }

        /// <summary>
        /// The campaign of the transaction.
        /// </summary>
        public static class Campanya
        {
            /// <summary>
            /// The campaign's outcomes (outcomes.txt).
            /// </summary>
            public static Finales Finales
            {
                get { return Finales.Load(Store); }
            }
        }
    }

    /// <summary>
    /// The agent's session.
    /// </summary>
    public class SesionAgente
    {
        public SesionAgente(long idSesionAgente)
        {
            IdSesionAgente = idSesionAgente;
        }

        public long IdSesionAgente { get; private set; }
    }
}

namespace JalveTix.EvolutionLibrary.EvoAPI
{
    /// <summary>
    /// The current transaction.
    /// </summary>
    public static class Transaction
    {
        /// <summary>
        /// The contact that opened the transaction (Gestion.Transaccion.ContactoInicial); null when none.
        /// </summary>
        public static Contact OriginatingContact
        {
            get
            {
                Contacto contacto = Gestion.Transaccion.ContactoInicial;
                return contacto == null ? null : new Contact(contacto);
            }
        }
    }

    /// <summary>
    /// A contact: its document and channel number.
    /// </summary>
    public class Contact
    {
        internal Contact(Contacto contacto)
        {
            Document = contacto.Document;
            Channel = (long)contacto.Canal;
        }

        public Document Document { get; private set; }
        public long Channel { get; private set; }
    }
}
