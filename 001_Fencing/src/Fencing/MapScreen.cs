/*
 * Binds the map screen to a context whose only data is the model reference, and offers a single
 * back action that shows the campaign screen.
 */
using PestelLib.Replay;
using PestelLib.UI;
using UnityEngine;
using UnityDI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using S;
using PestelLib.ClientConfig;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;

namespace Fencing
{
    /// <summary>
    /// Context for MapScreen's bindings: it carries only the model object passed in at
    /// construction.
    /// </summary>
    public class MapContext : UiData.Context, UiData.IModelReference
    {
        public MapContext(object model) {
            Model = model;
        }
        
        public object Model { get; private set; }
        
    }


	public class MapScreen : MonoBehaviour
	{   
		
		[Dependency]
		Gui _gui;
        
        public MapContext _viewModel;
		
		void Start()
		{
			// Injects _gui before GoBack can use it, then registers the new context on the
			// UIRootContext on this object.
			UnityDI.ContainerHolder.Container.BuildUp(this);      
            
            _viewModel = new MapContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
		}
		
        [BindableMethod]
        public void GoBack()
		{
		    _gui.Show<CampaignMMXScreen>();
		}
		
	}
}
