// Stand-in for the renderer's post-processing package (UnityEngine.PostProcessing): a profile
// holding which effects are switched on; nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public PostProcessingModel bloom = new PostProcessingModel();
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel depthOfField = new PostProcessingModel();
    }
}
