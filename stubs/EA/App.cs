// Stand-in for the host EA's automation object App: the running EA, which hands out its
// repository. EA creates it; here the Repository does.
namespace EA
{
    public class App
    {
        internal App(Repository repository)
        {
            Repository = repository;
        }

        public Repository Repository { get; }
    }
}
