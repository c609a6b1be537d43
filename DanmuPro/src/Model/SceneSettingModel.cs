/*
 * Declares an empty internal model class with no fields or methods.
 */
namespace DanmuPro.Model {
internal class SceneSettingModel {
	
}
}
