/*
 * Declares a callback type that receives one FBResult and returns nothing.
 */
namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
}
