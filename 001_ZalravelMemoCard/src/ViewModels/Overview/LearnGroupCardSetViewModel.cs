/*
 * A view model whose constructor and OnAppearing hook contain no logic and which holds no state.
 */
using Zalravel.MemoCard.ViewModels.Base;

namespace Zalravel.MemoCard.ViewModels.Overview
{
    public class LearnGroupCardSetViewModel : BaseViewModel
    {
        public LearnGroupCardSetViewModel()
        {
        }
        
        public void OnAppearing()
        {
            
        }
    }
}
