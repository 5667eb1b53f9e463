/*
 * Keeps one shared instance that, when first requested, collects every IConfigInterface export in
 * this assembly into ConfigViews and registers four placeholder transceiver views under fixed
 * names. Both lookups go by name and return null when nothing matches.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Analog.Views
{
    /// <summary>
    /// Holds the views: the configuration views exported from this program through MEF, and the
    /// transceiver views, which are placeholders here.
    /// </summary>
    public class ViewsMEFHandler
    {
        private static ViewsMEFHandler instance;
        private readonly Dictionary<string, IViewsInterface> transceiverViews = new Dictionary<string, IViewsInterface>();

        [ImportMany(typeof(IConfigInterface))]
        public List<IConfigInterface> ConfigViews { get; set; }

        public static ViewsMEFHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ViewsMEFHandler();
                }
                return instance;
            }
        }

        private ViewsMEFHandler()
        {
            using (AssemblyCatalog catalog = new AssemblyCatalog(typeof(ViewsMEFHandler).Assembly))
            {
                // ComposeParts fills ConfigViews through the ImportMany attribute; the container
                // is not kept, and the catalog is disposed once composition ends.
                new CompositionContainer(catalog).ComposeParts(this);
            }
            foreach (string name in new[] { "Receive Data", "Transmit Data", "ObsRx Data", "TDD/FDD Switching" })
            {
                transceiverViews[name] = new TransceiverView();
            }
        }

        public IViewsInterface GetViewFromConfigViews(string viewName)
        {
            // If two views share a name, the first match wins; the as cast also gives null for a
            // matching view that does not implement IViewsInterface.
            return ConfigViews.FirstOrDefault(v => v.GetName == viewName) as IViewsInterface;
        }

        public IViewsInterface GetViewFromTransceiverViews(string viewName)
        {
            IViewsInterface view;
            transceiverViews.TryGetValue(viewName, out view);
            return view;
        }
    }
}
