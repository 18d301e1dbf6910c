-- The company database that the entity classes read and the forms write.
-- Safe to load again: nothing that exists is dropped.
CREATE DATABASE IF NOT EXISTS lanrebex;
CREATE USER IF NOT EXISTS 'lanrebex'@'%' IDENTIFIED BY 'lanrebex';
GRANT ALL PRIVILEGES ON lanrebex.* TO 'lanrebex'@'%';
USE lanrebex;

-- Settings: the company the app is authorized to, and its rack code pattern ('#' = one character of the code).
CREATE TABLE IF NOT EXISTS bbapp_company (
    id INT AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(150) NOT NULL,
    location_pattern VARCHAR(50) NULL
);
INSERT IGNORE INTO bbapp_company (id, nombre, location_pattern) VALUES (1, 'Warehouse', '##:##:##:#');

CREATE TABLE IF NOT EXISTS bbapp_customers (
    id INT AUTO_INCREMENT PRIMARY KEY,
    nombre VARCHAR(150) NOT NULL
);

CREATE TABLE IF NOT EXISTS bbapp_sizes (
    id INT AUTO_INCREMENT PRIMARY KEY,
    descripcion VARCHAR(50) NOT NULL
);

-- color is a hex code such as '#2196F3'.
CREATE TABLE IF NOT EXISTS bbapp_qualities (
    id INT AUTO_INCREMENT PRIMARY KEY,
    descripcion VARCHAR(50) NOT NULL,
    color VARCHAR(9) NOT NULL
);

CREATE TABLE IF NOT EXISTS bbapp_receiving (
    id INT AUTO_INCREMENT PRIMARY KEY,
    date DATE NOT NULL
);

CREATE TABLE IF NOT EXISTS bbapp_lots (
    lot VARCHAR(50) PRIMARY KEY,
    customer_lot VARCHAR(50) NOT NULL
);

-- code is the rack label as scanned, e.g. 'r:0102033'.
CREATE TABLE IF NOT EXISTS bbapp_locations (
    id INT AUTO_INCREMENT PRIMARY KEY,
    code VARCHAR(30) NOT NULL UNIQUE
);

-- One row per product on a pallet; id_location 0 means not in a rack.
CREATE TABLE IF NOT EXISTS bbapp_inventory (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_pallet VARCHAR(15) NOT NULL,
    product_key VARCHAR(25) NOT NULL,
    descripcion VARCHAR(150) NOT NULL,
    quantity_boxes INT NOT NULL DEFAULT 0,
    lot VARCHAR(50) NOT NULL DEFAULT '',
    id_size INT NULL,
    id_quality INT NULL,
    id_receiving INT NULL,
    id_customer INT NULL,
    id_location INT NOT NULL DEFAULT 0,
    onhold_status INT NOT NULL DEFAULT 0,
    onhold_description VARCHAR(150) NOT NULL DEFAULT '',
    INDEX (id_pallet)
);

CREATE TABLE IF NOT EXISTS bbapp_real_inventory (
    id INT AUTO_INCREMENT PRIMARY KEY,
    description VARCHAR(150) NULL,
    reference VARCHAR(50) NULL,
    token VARCHAR(25) NULL,
    total_pallets INT NOT NULL DEFAULT 0,
    total_boxes INT NOT NULL DEFAULT 0,
    total_weight DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bbapp_real_inventory_details (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_pallet VARCHAR(15) NOT NULL,
    token VARCHAR(25) NULL,
    quantity_boxes INT NOT NULL DEFAULT 0,
    id_real_inventory INT NULL,
    parent_reference VARCHAR(50) NULL,
    product VARCHAR(250) NULL,
    lot VARCHAR(50) NULL,
    weight DOUBLE NULL
);

CREATE TABLE IF NOT EXISTS bbapp_repack (
    id INT AUTO_INCREMENT PRIMARY KEY,
    date DATE NOT NULL,
    lots VARCHAR(250) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS bbapp_production_details (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_pallet VARCHAR(25) NULL,
    id_repack VARCHAR(25) NULL,
    id_person VARCHAR(25) NULL,
    quality VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS bbapp_doors (
    id INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(50) NOT NULL
);

-- A pick ticket; status 1 once its load is finished.
CREATE TABLE IF NOT EXISTS bbapp_shipping_request (
    id INT AUTO_INCREMENT PRIMARY KEY,
    sales_order_num VARCHAR(25) NOT NULL,
    id_customer INT NOT NULL,
    customer_po VARCHAR(50) NOT NULL DEFAULT '',
    customer_request VARCHAR(50) NOT NULL DEFAULT '',
    door_id INT NOT NULL,
    date DATE NULL,
    status INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bbapp_shipping_request_details (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_shipping_request INT NOT NULL,
    product_key VARCHAR(25) NOT NULL
);

CREATE TABLE IF NOT EXISTS bbapp_shipping (
    id INT AUTO_INCREMENT PRIMARY KEY,
    id_pallet VARCHAR(15) NOT NULL,
    id_shipping_request INT NOT NULL,
    id_location INT NULL,
    name_location VARCHAR(30) NULL,
    device VARCHAR(25) NULL
);
