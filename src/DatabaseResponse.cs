/*
 * Enumerates the outcomes a database request can report, from success to connectivity and server
 * failures.
 */
using UnityEngine;

using SimpleJSON;

using Debug = UnityEngine.Debug;

public enum DatabaseResponse
{
    SUCCESS,
    NO_RESULTS,
    INVALID_ACTION,
    INVALID_DATA,
    NOT_ALLOWED,
    SERVER_ERROR,
    INVALID_CREDENTIALS,
    INTERNET_UNAVAILABLE,
    DATABASE_UNREACHABLE
}
