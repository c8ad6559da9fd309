// Stand-in for the maker's enumerations ZALTEVAN.Comun.Enumerator of contact channel, type and direction.
namespace ZALTEVAN.Comun.Enumerator
{
    /// <summary>
    /// Channel of a contact (chat channels are numbered 7 to 10).
    /// </summary>
    public enum ECanal : long
    {
        Ninguno = 0,
        Twitter = 1,
        ASINCRONO = 2
    }

    /// <summary>
    /// Type of a contact.
    /// </summary>
    public enum ETipoContacto
    {
        Documento,
        E_MAIL
    }

    /// <summary>
    /// Direction of a contact.
    /// </summary>
    public enum ESentidoContacto
    {
        Entrante,
        SALIENTE
    }
}
