/*
 * Holds one fixed description per listed table, built once in the static constructor and looked up
 * by editor value. Each Add call records the table, parent kind, persist string, title, permission
 * editor, SELECT columns and ORDER BY, and maps each editor value passed to it to that
 * description. SelectorControl finds its description with Of, builds its query from Columns, Table
 * and OrderBy, limits it with Parent and ByDepartment, and reports EditorValues[0] as its object
 * type.
 */
using System;
using System.Collections.Generic;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// What a selector window lists: its table, the object that limits it (company or department), the columns a
    /// user finds a row by, its title, its persist string and the editor whose permission governs it.
    /// </summary>
    internal class SelectorDefinition
    {
        /// <summary>The object a list is limited to.</summary>
        internal enum ParentKinds { None, Company, Department }

        /// <summary>
        /// Keeps the definitions in Add order; lookups go through m_ByEditor.
        /// </summary>
        private static readonly List<SelectorDefinition> m_Definitions = new List<SelectorDefinition>();
        /// <summary>
        /// An editor value given to two Add calls would map to the later definition, since Add
        /// assigns with the indexer.
        /// </summary>
        private static readonly Dictionary<Editors, SelectorDefinition> m_ByEditor = new Dictionary<Editors, SelectorDefinition>();

        /// <summary>
        /// Runs once before the class is first used, so every definition exists before Of is
        /// called.
        /// </summary>
        static SelectorDefinition()
        {
            // Shared column list of the tables that show only ID, RefNo and Name.
            const string name = "ID, RefNo, Name";
            // Reads the client's name and the sum of the net weights of lines not deleted through
            // subqueries, highest ID first; Editors.Orders, the first value, is the ObjectType of
            // each list built from these values.
            Add("Orders", ParentKinds.Company, "OrdersView", "Orders", Editors.Order,
                "ID, DepRunningNo AS Number, OrderDate AS Date, VehicleRegNo AS VehicleNo, (SELECT Name FROM Partners WHERE Partners.ID = Orders.ClientID) AS Client, "
                + "(SELECT SUM(Net) FROM OrderLines WHERE OrderLines.OrderID = Orders.ID AND OrderLines.RecordDeleted = 0) AS Net, Status", "ID DESC",
                Editors.Orders, Editors.WeighingsList, Editors.WeighingsGrossWeight, Editors.WeighingsOverridePrice, Editors.OrderReportEditor);
            Add("Partners", ParentKinds.Company, "Clients", "MenuClients", Editors.Partner, "ID, RefNo, Name, City, Phone, Email", "Name",
                Editors.ClientEditor, Editors.ClientsList, Editors.Clients);
            Add("PartnerGroups", ParentKinds.Company, "ClientGroups", "MenuClientGroups", Editors.PartnerGroup, name, "Name", Editors.ClientGroupEditor, Editors.ClientGroupsList);
            // PartnerID is a column of CreditLimits, so the find text also matches partner names
            // here.
            Add("CreditLimits", ParentKinds.Company, "CreditLimits", "MenuCreditLimits", Editors.PartnerCreditControl,
                "ID, (SELECT Name FROM Partners WHERE Partners.ID = CreditLimits.PartnerID) AS Client, CreditLimit", "ID", Editors.ClientCreditEditor, Editors.CreditLimit);
            Add("Vehicles", ParentKinds.Company, "Vehicles", "MenuVehicles", Editors.Vehicle, "ID, RegNo AS VehicleNo, Name, Tara", "RegNo",
                Editors.TransportEditor, Editors.VehiclesList, Editors.Vehicles, Editors.Transport);
            Add("VehicleGroups", ParentKinds.Company, "VehicleGroups", "MenuVehicleGroups", Editors.VehicleGroup, name, "Name", Editors.TransportGroupEditor, Editors.VehicleGroupsList);
            Add("VehicleTypes", ParentKinds.Company, "VehicleTypes", "VehicleTypes", Editors.VehicleType, name, "Name", Editors.VehicleTypeList);
            Add("Products", ParentKinds.Company, "Products", "MenuProducts", Editors.Product, "ID, RefNo, Name, Price", "Name",
                Editors.ProductEditor, Editors.ProductsList, Editors.Products);
            Add("ProductGroups", ParentKinds.Company, "ProductGroups", "MenuProductGroups", Editors.ProductGroup, name, "Name", Editors.ProductGroupEditor, Editors.ProductGroupsList);
            Add("ProductTypes", ParentKinds.Company, "ProductTypes", "MenuPRoductTypes", Editors.ProductType, name, "Name", Editors.ProductTypeEditor, Editors.ProductTypesList);
            // Units are not limited to a company and are ordered by BaseFactor, smallest first.
            Add("Units", ParentKinds.None, "Units", "MenuUnits", Editors.Unit, "ID, Name, BaseFactor", "BaseFactor", Editors.UnitEditor, Editors.UnitsList);
            Add("Companies", ParentKinds.None, "Companies", "MenuCompanies", Editors.Company, name, "Name", Editors.CompanyEditor, Editors.CompaniesList);
            // Takes its permission from Editors.Company and is reached only through
            // Editors.DepartmentsList.
            Add("Departments", ParentKinds.Company, "Departments", "Department", Editors.Company, name, "Name", Editors.DepartmentsList);
            Add("PriceLists", ParentKinds.Company, "PriceLists", "MenuPriceLists", Editors.PriceList, "ID, RefNo, Name, Price, ValidFrom, ValidTo", "Name",
                Editors.PriceListEditor, Editors.PriceLists);
            Add("PostRegions", ParentKinds.None, "PostRegions", "MenuPostRegions", Editors.PostRegion, name, "Name", Editors.DispatchEditor, Editors.PostRegions);
            Add("TransportZones", ParentKinds.Company, "TransportZones", "MenuTransportZones", Editors.TransportZone, name, "Name", Editors.TransportZoneEditor, Editors.TransportZones);
            Add("TransportRoutes", ParentKinds.Company, "TransportRoutes", "TransportRoutes", Editors.TransportRoute, "ID, RefNo, Name, Distance", "Name",
                Editors.TransportRouteEditor, Editors.TransportRouteList);
            Add("Projects", ParentKinds.Company, "Projects", "Projects", Editors.Project, name, "Name", Editors.ProjectEditor, Editors.TransInvoicesList);
            Add("ProjectTypes", ParentKinds.Company, "ProjectTypes", "ProjectTypes2", Editors.ProjectType, name, "Name", Editors.ProjectTypesEditor);
            Add("Cards", ParentKinds.Company, "CardsView", "MenuCards", Editors.Card, name, "Name", Editors.CardEditor, Editors.Cards);
            Add("Storages", ParentKinds.None, "StoragesView", "Storages", Editors.StorageCard, "ID, RefNo, Name, Controller, Quantity", "Name",
                Editors.StorageEditor, Editors.StoragesList);
            // Processed is aliased Status, so the grid shows it as a ProcessStates name; no parent
            // kind, yet ByDepartment still limits it to the current department.
            Add("ExternalOrders", ParentKinds.None, "ExternalOrders", "ExternalOrders", Editors.RemoteOrder,
                "ID, RefNo, ClientName AS Client, ProductName, VehicleRegNo AS VehicleNo, Quantity, Processed AS Status", "ID DESC",
                Editors.OrdersCandidates, Editors.OrdersProjects, Editors.ExternalOrderViewer, Editors.RemoteOrdersList);
            Add("Profiles", ParentKinds.None, "Profiles", "MenuProfiles", Editors.UserGroup, "ID, Name", "Name", Editors.ProfileEditor, Editors.ProfilesList);
            Add("Users", ParentKinds.None, "Users", "MenuUsers", Editors.User, "ID, Name, FullName, Email", "Name", Editors.UserEditor, Editors.UserList);
            Add("Modules", ParentKinds.None, "Modules", "MenuModules", Editors.License, "ID, Name, Enabled", "Name", Editors.ModuleEditor, Editors.ModulesList);
            // BinVisualization is both the permission and one of the editor values.
            Add("CustomFields", ParentKinds.Company, "CustomFields", "CustomFields", Editors.BinVisualization, "ID, Name, TableName, Value", "Name",
                Editors.CustomFields, Editors.BinVisualization);
        }

        /// <summary>
        /// Also compared by SelectorControl for its Orders and ExternalOrders rules.
        /// </summary>
        internal string Table;
        internal ParentKinds Parent;
        internal string PersistString;
        internal string Title;
        /// <summary>
        /// SelectorControl reads the permission of its own editor value instead of this field.
        /// </summary>
        internal Editors Permission;
        /// <summary>
        /// Placed right after SELECT, so it may hold aliases and subqueries.
        /// </summary>
        internal string Columns;
        internal string OrderBy;
        /// <summary>
        /// Kept in the order given to Add; the first is the list's ObjectType.
        /// </summary>
        internal Editors[] EditorValues;

        /// <summary>True for lists of the current department (weighings, external orders).</summary>
        internal bool ByDepartment
        {
            // These two tables get the current department's condition in RefreshFindObjects.
            get { return Table == "Orders" || Table == "ExternalOrders"; }
        }

        /// <summary>The definition of the list an editor value opens, or null.</summary>
        internal static SelectorDefinition Of(Editors editor)
        {
            SelectorDefinition definition;
            // An editor value given to no Add call gives null.
            return m_ByEditor.TryGetValue(editor, out definition) ? definition : null;
        }

        /// <summary>
        /// Every editor value after orderBy becomes a key for the new definition.
        /// </summary>
        private static void Add(string table, ParentKinds parent, string persistString, string title, Editors permission, string columns, string orderBy, params Editors[] editors)
        {
            SelectorDefinition definition = new SelectorDefinition
            {
                Table = table,
                Parent = parent,
                PersistString = persistString,
                Title = title,
                Permission = permission,
                Columns = columns,
                OrderBy = orderBy,
                EditorValues = editors
            };
            m_Definitions.Add(definition);
            foreach (Editors editor in editors)
                m_ByEditor[editor] = definition;
        }
    }
}
