/*
 * Plain value structs that pair a block type with an amount, a resource with a production time,
 * and a crafting tab with a source and favorite flag.
 */
namespace CraftingDead
{
	public struct SResource
	{
		public EBlockType blockType;
		public int amount;

		public SResource(EBlockType pBlockType, int pAmount)
		{
			blockType = pBlockType;
			amount = pAmount;
		}
		
		/// <summary>
		/// The int argument is not read; the result is always None with amount 0.
		/// </summary>
		public SResource(int p)
		{
			blockType = EBlockType.None;
			amount = 0;
		}
	}
	public struct SProduct
	{
		public SResource product;
		public float produceTime;

		public SProduct(SResource pProduct, float pProduceTime)
		{
			product = pProduct;
			produceTime = pProduceTime;
		}

		public SProduct(SResource pProduct)
		{
			product = pProduct;
			produceTime = 0f;
		}
	}

	public struct SCraftingCategory
	{
		public ECraftingTab tab;
		public ECraftingSource source;
		public bool isFavorite;

		public SCraftingCategory(ECraftingTab pCraftingTab, ECraftingSource pSource, bool pIsFavorite = false){
			tab = pCraftingTab;
			source = pSource;
			isFavorite = pIsFavorite;
		}

		public bool Compare(SCraftingCategory pCategory, bool pControlFavorite = false){
			// A source of 0 on this instance matches any source, but a source of 0 on pCategory
			// only matches 0. Favorite flags are compared only when pControlFavorite is true.
			return (tab == pCategory.tab && (source == 0 || pCategory.source == source) && (!pControlFavorite || isFavorite == pCategory.isFavorite));
		}


	}
}
