/*
 * Declares a void callback type that takes an object and a Boolean flag.
 */
namespace ValriVia.XLDupRemover.Actions
{
    delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
}
