/*
 * Maps each build environment to its app id, bundle identifier, config and payment public keys,
 * update URL and social app id. Which environment is current comes from a single id string:
 * CurrentId loads it lazily from a text resource through SbsEnvironmentId.Load, and
 * CurrentEnvironment turns that id into the enum through the reverse map. Every Current* property
 * and GooglePaymentPublicKey then looks itself up by that enum. Setting CurrentEnvironment writes
 * the matching id back through CurrentId. An id that is not one of the three known ids makes every
 * one of these lookups throw KeyNotFoundException.
 */
using System.Collections.Generic;

using UnityEngine;

using Alsanor.Foundation;
using Alsanor.Foundation.Json;
using Alsanor.LitJSON;

using alsanor.spiritbubbles.application;

public static class SbsEnvironment
{
    public const string ID_CI = "YOUR_SBS_APP_ID_CI";
    public const string ID_STAGING = "YOUR_SBS_APP_ID_STAGING";
    public const string ID_PRODUCTION = "YOUR_SBS_APP_ID_PRODUCTION";

    public const string TRACKING_HOST = "sba.tracking.example/w";
    public const string PUBLIC_KEY_CI = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAsD+yqlXPRxn7y+4pTrvXNhwLP85wgIe6kabfWp08dX+hSOFX5x8wgfJwJ0NRoMHCXHwfnsyaysFptCenT3wKdpNSLW/kT4K1CbGNlsefoCeycKzYGaY+XIt5aaTCieZ+ipJ7yF9Zc0dV5ivQBAdG\neUNbwRlwMhuEelTHQeAaQ7TDROR4X9SU2zAZKPPfT1YDqD1YuT/s6iPPtv3hzVMhOTfbuWHPYCkxvTNK3W4ZzSAoJSRhazRCkp0XztLcwjGGksEEDBrMytTkKAfdpvXXDiQ+Zdd4nWbO1czPYRxc3L6hN2OCQdcEU6lpSfjWlzFRfD4+Rm1whF/v0//9QBHcHQIDAQAB";
    private const string PUBLIC_KEY_STAGING = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAvqEwsqbobGbWFd71tHgz6Aqrl7cI2BJLRf1NyUBqULejStxSVbdaOcb+wXfjE9eherh0QezHVO6YEbyzcQgtTErt0Uc1jxRwkRXNovG+Ig8VPLsBtZykcQuAf1UT+eUyIJgrcWIXquFwl5H8hXFI\n0cf41lc9NB5c8g/bUqVqje++Gh5xvfyPAtVfhKB8Pi8wJ5uQmZC1P4uTh7dgB3hHfYA8wcu7YCTYJN44IjV5UN0G3CFBPMjrpf4JAfOqYXaHMxd4C+7D45PmbdE2K9xljzyauDASX17XUM8nulo4sGqrbrCDHsLacboSZpPJ9QTsZXw+69IWLYLhlteX/57gEwIDAQAB";
    private const string PUBLIC_KEY_PRODUCTION = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA4J2EVcGS/ZwICDQ//nKjypzXGyE4PO1KynIRvy7+q+iMEfsDBKotJ9VDE3outbxTug1+ygKhqEqw2Xi5HSoJe6IKxxe+HYsYkWERmTHM+BEcJGqx9W85ByLRmhYOjyb3+J2K2/u+e778ZzGVMXCG\nK3EigX+iAG3g/JEgdslgmcn7JCKSwWVbLCyS+zQkrA7ZZbICGNMH8INP9EddVE85EiXyCZOW2Icyshb1VRFRKKssCcnv8uUGVfWeQnCiqcVdMviuQNd/lFPJ1qAcLOvs0Kk/vxejc1LK9O5/LC2f8FSdWfyA1hGUFTHilglHR1+zlDjMW+FclNzBJE9jwpLMSwIDAQAB";

    public const string GOOGLE_PAYMENT_PUBLIC_KEY_CI = "";
    public const string GOOGLE_PAYMENT_PUBLIC_KEY_STAGING = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEApzZW96zcuV6SYWGtm4W1nqozZduWFSnUlDwkuzYHB8/GMsle7xflqFAZVmZfEIJKlBpWLmd0X1/XszTk3lycNoz6DofriNUQrZ5bGkRbOwlJNu2YvfNY0JrprHr5UaHvZfBcTBl/2v8KBHd0JESRt6TawmVqgEaReuTQn4975WqT5+eOW6LUCP0mkqjK7rhx9MTANVZC/MNrPFPLI21HAgoVuDSs5eJ1wIQGMSFGDsvCqaCGKgs7lHt+Wk+ORP5alL+QbsAfmBAXiJVJDzvZHK7l3Kv9KuT555V9UPDqGJ2EtDmnjpJV2KRV0UjZKqvJZu6BJcoU/qnp6KZzZiL1pwIDAQAB";
    public const string GOOGLE_PAYMENT_PUBLIC_KEY_PRODUCTION = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEApLoBuVyHk+b+KAvhfvq807mM4tPGzLcVmNwbARRrq2VHuPkKxwVmDmD+frWXfP3616ypatq+P1HYI8N6hVlDWQiFTD/TPlFBgk2r/lyTE37O4EZpLatVgc2wC40iNMT8fo7dp7YXZ9VsASBV0kAZEr00EmXsP7ryFVTCqAdB6n0Sck2krOX/qj4AsF5u617HFz+8OiTxvzxt011WisJweMrlGwR7cJCHkzRgQXM+Toq6qY+bwa1jJDpMMyiozeQpoy71ky1ODKC4fAoP4K1nYIHYjbczd8V6vTIyzNzniUnV85XOuFdczrMioJN9YKrWD6FYVq1diS2tz9cFZeYwRQIDAQAB";

    public const string UPDATE_URL_CI = "https://rink.hockeyapp.net/apps/YOUR_HOCKEYAPP_APP_ID";
    public const string UPDATE_URL_STAGING = "market://details?id=net.norvalin.spiritbubbles.staging";
    public const string UPDATE_URL_PRODUCTION = "market://details?id=net.example.berrybandits";

    /// <summary>
    /// Because local and alpha share the values of CI and STAGING, every dictionary keyed by this
    /// enum finds the same entry for either name. For example, a lookup with local reads the CI
    /// row.
    /// </summary>
    public enum Environment
    {
        CI,
        STAGING,
        PRODUCTION,
        // Other names for the same environments: the CI build is the local (developer) one, and
        // staging is the alpha stage, the first handed to testers.
        local = CI,
        alpha = STAGING
    }

    /// <summary>
    /// Each per-environment map needs an entry for all three values, or the matching Current*
    /// getter throws for the missing environment.
    /// </summary>
    static Dictionary<Environment, string> mapEnvToGooglePaymentPublicKey = new Dictionary<Environment, string>
    {
        { Environment.CI, "" },
        { Environment.STAGING, GOOGLE_PAYMENT_PUBLIC_KEY_STAGING },
        { Environment.PRODUCTION, GOOGLE_PAYMENT_PUBLIC_KEY_PRODUCTION }
    };
    static Dictionary<Environment, string> mapEnvToId = new Dictionary<Environment, string>
    {
        { Environment.CI, ID_CI },
        { Environment.STAGING, ID_STAGING },
        { Environment.PRODUCTION, ID_PRODUCTION }
    };
    /// <summary>
    /// Inverse of mapEnvToId, so the two must be edited together. The three id constants must
    /// differ: a duplicate key makes this initializer throw when the class is first used.
    /// </summary>
    static Dictionary<string, Environment> mapIdToEnv = new Dictionary<string, Environment>()
    {
        { ID_CI, Environment.CI },
        { ID_STAGING, Environment.STAGING },
        { ID_PRODUCTION, Environment.PRODUCTION }
    };
    static Dictionary<Environment, string> mapEnvToBundleIdentifier = new Dictionary<Environment, string>
    {
        {Environment.CI, "net.example.berrybandits.ci"},
        {Environment.STAGING, "net.norvalin.spiritbubbles.staging"},
        {Environment.PRODUCTION, "net.example.berrybandits"}
    };
    static Dictionary<Environment, string> mapEnvToConfigPublicKey = new Dictionary<Environment, string>
    {
        { Environment.CI, PUBLIC_KEY_CI },
        { Environment.STAGING, PUBLIC_KEY_STAGING },
        { Environment.PRODUCTION, PUBLIC_KEY_PRODUCTION }
    };
    static Dictionary<Environment, string> mapEnvToUpdateURL = new Dictionary<Environment, string>
    {
        { Environment.CI, UPDATE_URL_CI },
        { Environment.STAGING, UPDATE_URL_STAGING },
        { Environment.PRODUCTION, UPDATE_URL_PRODUCTION }
    };
    static Dictionary<Environment, string> mapEnvToFacebookId = new Dictionary<Environment, string>
    {
        { Environment.CI, "YOUR_FACEBOOK_APP_ID_CI"},
        { Environment.STAGING, "YOUR_FACEBOOK_APP_ID_STAGING"},
        { Environment.PRODUCTION, "YOUR_FACEBOOK_APP_ID_PRODUCTION"}
    };

    public static string GooglePaymentPublicKey
    {
        get
        {
            return mapEnvToGooglePaymentPublicKey[CurrentEnvironment];
        }
    }

    /// <summary>
    /// Cache for the loaded id. It stays null until the first read of CurrentId.
    /// </summary>
    static string _currentId;

    public static string CurrentId
    {
        get
        {
            // The check is for empty as well as null, so an empty loaded id is not cached and the
            // resource is read again on every access.
            if (string.IsNullOrEmpty(_currentId))
            {
                _currentId = SbsEnvironmentId.Load().id;
            }
            return _currentId;
        }
        private set
        {
            _currentId = value;
            // This passes the getter's value, not value itself. If value is empty, the getter
            // reloads the id from the resource first, and that reloaded id is what gets passed on.
            SbsEnvironmentId.CreateAndSave(CurrentId);
        }
    }

    public static Environment CurrentEnvironment
    {
        get
        {
            // The whole resource text is the key. A stored id with a trailing newline or space
            // matches none of the three entries and throws here.
            return mapIdToEnv[CurrentId];
        }
        set
        {
            // An alias such as alpha resolves to the same id as STAGING.
            CurrentId = mapEnvToId[value];
        }
    }
    
    public static string CurrentBundleIdentifier
    {
        get
        {
            return mapEnvToBundleIdentifier[CurrentEnvironment];
        }
    }

    public static string CurrentConfigPublicKey
    {
        get
        {
            return mapEnvToConfigPublicKey[CurrentEnvironment];
        }
    }

    public static string CurrentUpdateURL
    {
        get
        {
            return mapEnvToUpdateURL[CurrentEnvironment];
        }
    }

    public static string CurrentFacebookId
    {
        get
        {
            return mapEnvToFacebookId[CurrentEnvironment];
        }
    }
}

// The environments as a production build names them, valued as SbsEnvironment.Environment.
public enum EnvironmentProd { STAGING = (int)SbsEnvironment.Environment.STAGING }

/// <summary>
/// Holds the environment id read from a text asset under a Resources folder.
/// </summary>
public class SbsEnvironmentId
{
    /// <summary>
    /// Resources.Load path, given without a file extension.
    /// </summary>
    const string PATH = "Config/SbsEnvironmentId";

    public string id;

    public SbsEnvironmentId()
    { }

    public SbsEnvironmentId(string id)
    {
        this.id = id;
    }

    public static SbsEnvironmentId Load()
    {
        SbsEnvironmentId res;
        // Resources.Load returns null when no asset exists at PATH. Reading text on that null then
        // throws inside the try.
        TextAsset text = Resources.Load<TextAsset>(PATH);
        try
        {
            res = new SbsEnvironmentId();
            res.id = text.text;
        }
        catch
        {
            // Any failure, including a missing asset, falls back to the CI id.
            res = new SbsEnvironmentId(SbsEnvironment.ID_CI);
        }

        return res;
    }

    public static void CreateAndSave(string id)
    {
    }

    public void Save()
    {
    }
}
