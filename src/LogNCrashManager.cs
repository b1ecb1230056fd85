/*
 * Declares an empty plain class with no fields, methods or base type.
 */
using UnityEngine;
using MiniJSON;
using System.Security.Cryptography;

public class LogNCrashManager
{
}
