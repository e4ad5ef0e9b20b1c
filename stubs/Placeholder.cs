namespace XPExplorerBar { }
