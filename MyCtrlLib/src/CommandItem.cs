namespace MyCtrlLib
{
    abstract class CommandItem
    {
        /// <summary>
        /// Set once by the constructor, so each command can reach the stack that owns it.
        /// </summary>
        protected CommandStack _commandStack;
        public abstract void Undo();
        public abstract void Redo();
        public abstract bool Merge(CommandItem newitem); //如果添加的新命令和上一个命令的类型相同，则帮他们合并为一个命令
        protected CommandItem(CommandStack commandStack)
        {
            _commandStack = commandStack;
        }
    }
}
