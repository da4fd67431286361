// MainActivity imports this namespace; the app has no type in it.
namespace DralaRel.Models
{
}
