// Stand-in for the CAD core's natives: the C++ standard library's red-black tree (std::map<unsigned, gcroot<MenuItem>>)
// that the glue keeps its menu items in.
// Tree: head node @0, size @4. Node (24 bytes): left @0, parent @4, right @8, color @12 (0 red, 1 black), is-nil @13, value @16.
namespace std
{
	internal struct _Container_base12 { }
	internal struct _Iterator_base0 { }
	internal struct _Iterator_base12 { }
	internal struct _One_then_variadic_args_t { }
	internal struct _Zero_then_variadic_args_t { }
	internal struct MenuItemMapConstIterator { }
	internal struct MenuItemMap { }
	internal struct MenuItemPair { }
	internal struct MenuItemMapIterator { }
	internal struct MenuItemMapValue { }
	internal struct MenuItemTree { }
	internal struct MenuItemTreeNode { }
	internal struct MenuItemTreeVal { }
	internal struct MenuItemTreeCompAlloc { }
	internal struct UIntLess { }
	internal struct MenuItemTreeCompPair { }
	internal struct MenuItemTreeAllocPair { }
	internal struct MenuItemMapUncheckedIterator { }
	internal struct MenuItemNodeAllocator { }
	internal struct MenuItemMapInsertResult { }
	internal struct exception_ptr { }
	internal struct te { }
}

internal unsafe partial class Module1
{
	private static byte* Left(byte* n) => (byte*)*(int*)n;
	private static byte* Parent(byte* n) => (byte*)*(int*)(n + 4);
	private static byte* Right(byte* n) => (byte*)*(int*)(n + 8);
	private static void SetLeft(byte* n, byte* v) => *(int*)n = (int)v;
	private static void SetParent(byte* n, byte* v) => *(int*)(n + 4) = (int)v;
	private static void SetRight(byte* n, byte* v) => *(int*)(n + 8) = (int)v;
	private static bool IsNil(byte* n) => n[13] != 0;
	private static bool IsRed(byte* n) => n[12] == 0;
	private static uint Key(byte* n) => *(uint*)(n + 16);

	// _Buyheadnode: the head is its own left, parent and right, black and nil
	internal static int MenuItemMapBuyHeadNode(std.MenuItemTreeCompAlloc* tree)
	{
		byte* head = (byte*)MenuItemMapAllocateNodes((std.MenuItemNodeAllocator*)tree, 1u);
		SetLeft(head, head);
		SetParent(head, head);
		SetRight(head, head);
		head[12] = 1;
		head[13] = 1;
		return (int)head;
	}

	// _Buynode: a red node pointing at the head, holding a copy of the value
	internal static std.MenuItemTreeNode* MenuItemMapBuyNode(std.MenuItemTreeCompAlloc* tree, std.MenuItemPair* value)
	{
		byte* head = (byte*)*(int*)tree;
		byte* node = (byte*)MenuItemMapAllocateNodes((std.MenuItemNodeAllocator*)tree, 1u);
		SetLeft(node, head);
		SetParent(node, head);
		SetRight(node, head);
		node[12] = 0;
		node[13] = 0;
		MenuItemMapConstructValue((std.MenuItemNodeAllocator*)tree, (std.MenuItemMapValue*)(node + 16), value);
		return (std.MenuItemTreeNode*)node;
	}

	// default constructors of the tree's iterators (no node yet)
	internal static void MenuItemMapUncheckedConstIteratorInit(std.MenuItemMapUncheckedIterator* iterator)
	{
		*(int*)iterator = 0;
	}

	internal static void MenuItemMapUncheckedIteratorInit(std.MenuItemMapUncheckedIterator* iterator)
	{
		*(int*)iterator = 0;
	}

	private static void RotateLeft(byte* head, byte* x)
	{
		byte* y = Right(x);
		SetRight(x, Left(y));
		if (!IsNil(Left(y)))
			SetParent(Left(y), x);
		SetParent(y, Parent(x));
		if (x == Parent(head))
			SetParent(head, y);
		else if (x == Left(Parent(x)))
			SetLeft(Parent(x), y);
		else
			SetRight(Parent(x), y);
		SetLeft(y, x);
		SetParent(x, y);
	}

	private static void RotateRight(byte* head, byte* x)
	{
		byte* y = Left(x);
		SetLeft(x, Right(y));
		if (!IsNil(Right(y)))
			SetParent(Right(y), x);
		SetParent(y, Parent(x));
		if (x == Parent(head))
			SetParent(head, y);
		else if (x == Right(Parent(x)))
			SetRight(Parent(x), y);
		else
			SetLeft(Parent(x), y);
		SetRight(y, x);
		SetParent(x, y);
	}

	// the node before n (for the head: the rightmost node)
	private static byte* Previous(byte* n)
	{
		if (IsNil(n))
			return Right(n);
		if (!IsNil(Left(n)))
		{
			n = Left(n);
			while (!IsNil(Right(n)))
				n = Right(n);
			return n;
		}
		byte* p;
		while (!IsNil(p = Parent(n)) && n == Left(p))
			n = p;
		return IsNil(p) ? n : p;
	}

	// _Insert_at: links the node below where and restores the red-black properties
	private static byte* InsertAt(byte* tree, bool addLeft, byte* where, byte* node)
	{
		byte* head = (byte*)*(int*)tree;
		*(int*)(tree + 4) += 1;
		SetParent(node, where);
		if (where == head)
		{
			SetParent(head, node);
			SetLeft(head, node);
			SetRight(head, node);
		}
		else if (addLeft)
		{
			SetLeft(where, node);
			if (where == Left(head))
				SetLeft(head, node);
		}
		else
		{
			SetRight(where, node);
			if (where == Right(head))
				SetRight(head, node);
		}
		for (byte* p = node; IsRed(Parent(p));)
		{
			byte* parent = Parent(p), grand = Parent(parent);
			if (parent == Left(grand))
			{
				byte* uncle = Right(grand);
				if (IsRed(uncle))
				{
					parent[12] = 1;
					uncle[12] = 1;
					grand[12] = 0;
					p = grand;
				}
				else
				{
					if (p == Right(parent))
					{
						p = parent;
						RotateLeft(head, p);
					}
					Parent(p)[12] = 1;
					Parent(Parent(p))[12] = 0;
					RotateRight(head, Parent(Parent(p)));
				}
			}
			else
			{
				byte* uncle = Left(grand);
				if (IsRed(uncle))
				{
					parent[12] = 1;
					uncle[12] = 1;
					grand[12] = 0;
					p = grand;
				}
				else
				{
					if (p == Left(parent))
					{
						p = parent;
						RotateRight(head, p);
					}
					Parent(p)[12] = 1;
					Parent(Parent(p))[12] = 0;
					RotateLeft(head, Parent(Parent(p)));
				}
			}
		}
		Parent(head)[12] = 1;
		return node;
	}

	// _Insert_nohint: inserts the new node unless its key is there; result: iterator @0, inserted @4
	internal static void MenuItemMapInsertNoHint(std.MenuItemTree* tree, std.MenuItemMapInsertResult* result, bool leftish, std.MenuItemMapValue* value, std.MenuItemTreeNode* newNode)
	{
		byte* head = (byte*)*(int*)tree;
		uint key = *(uint*)value;
		byte* where = head;
		bool addLeft = true;
		for (byte* tryNode = Parent(head); !IsNil(tryNode);)
		{
			where = tryNode;
			addLeft = leftish ? !(Key(tryNode) < key) : key < Key(tryNode);
			tryNode = addLeft ? Left(tryNode) : Right(tryNode);
		}
		byte* previous = where;
		if (addLeft)
		{
			if (where == Left(head))
			{
				*(int*)result = (int)InsertAt((byte*)tree, true, where, (byte*)newNode);
				((byte*)result)[4] = 1;
				return;
			}
			previous = Previous(where);
		}
		if (Key(previous) < key)
		{
			*(int*)result = (int)InsertAt((byte*)tree, addLeft, where, (byte*)newNode);
			((byte*)result)[4] = 1;
			return;
		}
		MenuItemMapDestroyNode(tree, newNode);
		*(int*)result = (int)previous;
		((byte*)result)[4] = 0;
	}
}
