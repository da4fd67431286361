namespace DralaRel.Models
{
}
