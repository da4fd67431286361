/*
 * Holds three string properties with public getters and setters and no logic.
 */
namespace DralaRel
{
    public class Listas
    {
        public string Id_Lista { get; set; }
        public string User_List { get; set; }
        public string Password_List { get; set; }
    }
}
