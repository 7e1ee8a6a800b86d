using System;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Process-wide holder for the dependency injection provider; the private constructor leaves
    /// Current as the only instance, and Services stays null until assigned.
    /// </summary>
    public class Container
    {
        #region Fields

        /// <summary>
        /// Gets the proxy container current instance
        /// </summary>
        public static Container Current { get; } = new Container();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the instance of .NET core service provider instance
        /// </summary>
        public IServiceProvider Services { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="Container"/> 
        /// </summary>
        private Container()
        {
        }

        #endregion
    }
}
