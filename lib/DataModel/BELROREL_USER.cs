namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// A console user. Userlevel is a letter: M (manager), A (administrator), others ordinary.
    /// </summary>
    public class BELROREL_USER
    {
        public string Userid { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Userlevel { get; set; }
    }
}
