/*
 * Layer subclass that declares no members of its own.
 */
namespace Tiled2Unity
{
    public class TileLayer : Layer
    {
    }
}
