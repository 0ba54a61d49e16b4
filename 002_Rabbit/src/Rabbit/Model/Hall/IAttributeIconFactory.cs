using System.Collections.Generic;

namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 属性アイコンを生成するFactory用クラスのインターフェース.
	/// </summary>
	public interface IAttributeIconFactory
	{
		/// <summary>
		/// 属性アイコンを生成.
		/// </summary>
		/// <returns>属性アイコン生成.</returns>
		List<AttributeIconModel> Create();
	}
}
