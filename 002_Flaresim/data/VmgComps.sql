-- The thermo engine's component database VmgComps.db, read by the engine's component picker
-- (thermoVMG, viewThermoVMGCompSel): the compounds the engine stand-in (stubs/seapkg) knows, under
-- its names, with formula, CAS number and group. The build makes VmgComps.db from this file (data.targets).
CREATE TABLE Groups (CompGroup TEXT);
INSERT INTO Groups VALUES ('Paraffins'), ('Olefins'), ('Aromatics'), ('Inorganics');
CREATE TABLE Components (Name TEXT, Formula TEXT, CASN TEXT, CompGroup TEXT);
INSERT INTO Components VALUES
  ('Hydrogen', 'H2', '1333-74-0', 'Inorganics'),
  ('Nitrogen', 'N2', '7727-37-9', 'Inorganics'),
  ('Oxygen', 'O2', '7782-44-7', 'Inorganics'),
  ('Carbon monoxide', 'CO', '630-08-0', 'Inorganics'),
  ('Carbon dioxide', 'CO2', '124-38-9', 'Inorganics'),
  ('Hydrogen sulfide', 'H2S', '7783-06-4', 'Inorganics'),
  ('Water', 'H2O', '7732-18-5', 'Inorganics'),
  ('Methane', 'CH4', '74-82-8', 'Paraffins'),
  ('Ethane', 'C2H6', '74-84-0', 'Paraffins'),
  ('Propane', 'C3H8', '74-98-6', 'Paraffins'),
  ('i-Butane', 'C4H10', '75-28-5', 'Paraffins'),
  ('n-Butane', 'C4H10', '106-97-8', 'Paraffins'),
  ('i-Pentane', 'C5H12', '78-78-4', 'Paraffins'),
  ('n-Pentane', 'C5H12', '109-66-0', 'Paraffins'),
  ('n-Hexane', 'C6H14', '110-54-3', 'Paraffins'),
  ('n-Heptane', 'C7H16', '142-82-5', 'Paraffins'),
  ('n-Octane', 'C8H18', '111-65-9', 'Paraffins'),
  ('n-Nonane', 'C9H20', '111-84-2', 'Paraffins'),
  ('n-Decane', 'C10H22', '124-18-5', 'Paraffins'),
  ('Ethylene', 'C2H4', '74-85-1', 'Olefins'),
  ('Propylene', 'C3H6', '115-07-1', 'Olefins'),
  ('Benzene', 'C6H6', '71-43-2', 'Aromatics'),
  ('Toluene', 'C7H8', '108-88-3', 'Aromatics');
