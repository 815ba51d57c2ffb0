/*
 * Declares a parameterless callback type whose result is an IJsonWrapper.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory ();
}
