using System;

namespace Ralrarex.Ui.Models;

/// <summary>
/// The user of an offline login token: the signed XML document deserializes into it.
/// </summary>
public class OfflineUser
{
    public string UserEmail { get; set; }

    /// <summary>
    /// The salted hash of the password.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// The system id of the one machine the token is valid on.
    /// </summary>
    public string MachineFingerPrint { get; set; }

    public DateTime ExpirationDate { get; set; }
}
