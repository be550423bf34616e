/*
 * Holds an Action that callers can read or replace.
 */
using System;

namespace WordsBrowser
{
    public interface IActionHolder
    {
        Action Act { get; set; }
    }
}
