/*
 * Parameterless callback that Sync invokes after each background sync run ends.
 */
namespace dradaVan
{
    public delegate void DoSync();
}
