// Stand-in for the maker's customer model JalveTix.EvolutionLibrary.Models (Cliente, its extra data,
// AtributosCliente, EnglishTranslationAttribute): the current customer is read from and saved to the
// file store (customer.txt and customer-data.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using JalveTix.Types.TZ;
using Stubs.Platform;

namespace JalveTix.EvolutionLibrary.Models
{
    /// <summary>
    /// The customer of the current transaction: one property per customer attribute (the names of
    /// AtributosCliente), plus free extra data.
    /// </summary>
    public class Cliente
    {
        // Maximum length of each customer field.
        private static readonly Dictionary<string, int> MaxLengths = new Dictionary<string, int>
        {
            { "Nombre", 100 },
            { "ZONA_TIEMPO", 19 },
            { "FECHA_NACIMIENTO", 19 },
            { "FECHA_DE_ALTA", 19 }
        };

        public string Nombre { get; set; }
        public TZShift ZONA_TIEMPO { get; set; }
        public DateTime? FECHA_NACIMIENTO { get; set; }
        public DateTime? FECHA_DE_ALTA { get; set; }

        /// <summary>
        /// Extra data of the customer, by key.
        /// </summary>
        public DatosAdicionales DatosCliente { get; set; }

        /// <summary>
        /// Id of the customer's time-zone shift, null when none is set.
        /// </summary>
        public long? IdTimeZoneShift
        {
            get { return ZONA_TIEMPO == null ? (long?)null : ZONA_TIEMPO.Id.Value(); }
        }

        /// <summary>
        /// A customer attribute by its property name; null for a name that is no attribute.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                PropertyInfo property = Attribute(propertyName);
                return property == null ? null : property.GetValue(this, null);
            }
            set
            {
                PropertyInfo property = Attribute(propertyName);
                if (property == null) throw new ArgumentException("No customer attribute " + propertyName + ".", "propertyName");
                property.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// Maximum length of a customer field; 0 when it has none.
        /// </summary>
        public static int PropertyMaxLen(string propertyName)
        {
            int length;
            return propertyName != null && MaxLengths.TryGetValue(propertyName, out length) ? length : 0;
        }

        /// <summary>
        /// Reads the customer from the store; null when there is none.
        /// </summary>
        internal static Cliente Load()
        {
            string store = FileStore.Named("EvolutionDb_");
            Dictionary<string, string> values = FileStore.Read(Path.Combine(store, "customer.txt"));
            if (values == null) return null;

            Cliente cliente = new Cliente { DatosCliente = new DatosAdicionales() };
            foreach (KeyValuePair<string, string> value in values)
            {
                PropertyInfo property = Attribute(value.Key);
                if (property != null) property.SetValue(cliente, Parse(value.Value, property.PropertyType), null);
            }
            foreach (KeyValuePair<string, string> value in FileStore.Read(Path.Combine(store, "customer-data.txt")) ?? new Dictionary<string, string>())
            {
                cliente.DatosCliente[value.Key] = value.Value;
            }
            return cliente;
        }

        /// <summary>
        /// Writes the customer to the store.
        /// </summary>
        internal void Save()
        {
            string store = FileStore.Named("EvolutionDb_");
            FileStore.Write(Path.Combine(store, "customer.txt"), Attributes().Select(p => new KeyValuePair<string, string>(p.Name, Format(p.GetValue(this, null)))));
            FileStore.Write(Path.Combine(store, "customer-data.txt"), DatosCliente == null ? new DatosAdicionales() : DatosCliente);
        }

        private static IEnumerable<PropertyInfo> Attributes()
        {
            return typeof(Cliente).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "DatosCliente");
        }

        private static PropertyInfo Attribute(string name)
        {
            return Attributes().FirstOrDefault(p => p.Name == name);
        }

        private static string Format(object value)
        {
            if (value is TZShift) return ((TZShift)value).Id.Value().ToString(CultureInfo.InvariantCulture);
            if (value is DateTime) return FileStore.FromDate((DateTime)value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (string.IsNullOrEmpty(text)) return type == typeof(string) ? text : null;
            if (type == typeof(TZCustomShift)) return TZ_Factory.GetCustomTZ(string.Empty, FileStore.ToLong(text));
            if (type == typeof(TZShift)) return TZ_Factory.GetTZ(FileStore.ToLong(text));
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Extra data of a customer: a missing key reads as null.
    /// </summary>
    public class DatosAdicionales : Dictionary<string, string>
    {
        public DatosAdicionales() : base(StringComparer.OrdinalIgnoreCase) { }

        public new string this[string key]
        {
            get { string value; return key != null && TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }

    /// <summary>
    /// The customer attributes: each Spanish member names a property of Cliente and carries its
    /// English name; the English members stand for the same attributes under their English names.
    /// </summary>
    public enum AtributosCliente
    {
        Default,
        [EnglishTranslation("Name")] Nombre,
        [EnglishTranslation("TimeZone")] ZONA_TIEMPO,
        [EnglishTranslation("BirthDate")] FECHA_NACIMIENTO,
        [EnglishTranslation("ExpDate")] FECHA_DE_ALTA,
        Custom,
        TimeZone,
        BirthDate,
        ExpDate
    }

    /// <summary>
    /// The English name of a customer attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnglishTranslationAttribute : Attribute
    {
        public EnglishTranslationAttribute(string englishTranslation)
        {
            EnglishTranslation = englishTranslation;
        }

        public string EnglishTranslation { get; private set; }
    }
}
