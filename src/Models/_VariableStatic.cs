/*
 * Keeps one admin ID in a static property, so every request in the process reads and overwrites
 * the same value.
 */
namespace Allarel.Models
{
    public static class _VariableStatic
    {
        public static int _AdminID { get; set; }
    }
}
