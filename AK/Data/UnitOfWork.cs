/*
 * Builds units of work over a shared context holder. The abstract factory keeps the holder, and
 * the saver-based factory gives every unit it creates that same holder and saver. Commit then
 * saves whatever changes the holder has gathered by the time it is called, not only those made
 * after Create.
 */
namespace AK.Data
{
    public abstract class UnitOfWorkFactory<T> : IUnitOfWorkFactory
    {
        protected IContextHolder<T> _context;

        protected UnitOfWorkFactory(IContextHolder<T> context)
        {
            _context = context;
        }

        public abstract IUnitOfWork Create();
    }

    /// <summary>
    /// Each unit of work saves the holder's pending changes through the saver.
    /// </summary>
    public class UnitOfWorkFactorySaver<T> : UnitOfWorkFactory<T>
    {
        private readonly IContextSaver<T> _saver;

        public UnitOfWorkFactorySaver(IContextHolder<T> holder, IContextSaver<T> saver)
            : base(holder)
        {
            _saver = saver;
        }

        public override IUnitOfWork Create()
        {
            return new UnitOfWorkContextSaver<T>(_context, _saver);
        }
    }

    public class UnitOfWorkContextSaver<T> : IUnitOfWork
    {
        private readonly IContextHolder<T> _context;
        private readonly IContextSaver<T> _saver;

        public UnitOfWorkContextSaver(IContextHolder<T> context, IContextSaver<T> saver)
        {
            _context = context;
            _saver = saver;
        }

        /// <summary>
        /// Saves by handing the holder to the saver. Units made by one factory share one holder, so
        /// each Commit sees the same pending state.
        /// </summary>
        public void Commit()
        {
            _saver.SaveChanges(_context);
        }
    }
}
