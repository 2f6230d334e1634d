// Config/DogDialog.cs names this namespace in a using and takes nothing from it; an empty
// declaration is enough for the namespace to exist.
namespace IxroMex.AnimationScripts
{
}
