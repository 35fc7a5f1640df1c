/*
 * Empty class with only a private constructor, so outside code cannot instantiate it.
 */
namespace dradaVan
{
    class User
    {
        #region construction
        private User()
        {
        }
        #endregion construction
    }
}
